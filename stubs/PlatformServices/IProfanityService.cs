// Stand-in for the platform layer's profanity filter interface; the PC platform provides none, so nothing
// implements it here.
namespace SoldeNix.PlatformServices
{
    public enum Region
    {
        NA,
        USA
    }

    public interface IProfanityService
    {
        // Returns how many words were cleaned; `cleaned` is the text with them masked.
        int CleanProfanity(Region region, string text, out string cleaned);
    }
}
