// Stand-in for Unity's Sprite: an image asset; a placeholder's texture is a blank 1x1 texture.
using System;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        Texture2D m_Texture;

        Sprite() { }

        public Texture2D texture
        {
            get { return m_Texture ?? (m_Texture = (Texture2D)Activator.CreateInstance(typeof(Texture2D), true)); }
            internal set { m_Texture = value; }
        }

        public Rect rect { get { return new Rect(0f, 0f, texture.width, texture.height); } }
    }
}
