using UnityEngine.UI;

/// <summary>
/// A sliced image drawn only up to fillAmount (0 to 1) of its width, such as a hold-to-confirm bar.
/// </summary>
public class SlicedFilledImage : Image
{
	public float fillAmount = 1f;
}
