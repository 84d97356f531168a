// Stand-in for Unity's Animator, RuntimeAnimatorController, AnimatorOverrideController and AnimationClip: they hold
// their controller and clips and animate nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        AnimationClip() { }
    }

    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController() { }
    }

    /// <summary>A controller whose clips, named by the clip they replace, override those of its base.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();

        internal RuntimeAnimatorController m_Base;

        public AnimatorOverrideController(RuntimeAnimatorController controller) { m_Base = controller; }

        public AnimationClip this[string name]
        {
            get { return m_Overrides.TryGetValue(name, out AnimationClip clip) ? clip : null; }
            set { m_Overrides[name] = value; }
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        public void WriteDefaultValues() { }
        public void Update(float deltaTime) { }
    }
}
