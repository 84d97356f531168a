// Stand-in for Unity's Graphics: the GPU copy of a texture into a render texture. Nothing is drawn, so a render
// texture keeps no pixels and this copies nothing.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
    }
}
