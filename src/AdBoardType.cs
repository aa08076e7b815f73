/// <summary>
/// Shapes of the in-run ad boards that take a branding image.
/// </summary>
public enum AdBoardType
{
	Image_1x1,
	Image_2x1,
	Image_Banner
}
