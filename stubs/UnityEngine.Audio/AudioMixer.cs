// Stand-in for Unity's AudioMixer: a mixer asset that holds its exposed float parameters (volumes) and mixes nothing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        AudioMixer() { }

        public bool SetFloat(string name, float value)
        {
            m_Floats[name] = value;
            return true;
        }
    }
}
