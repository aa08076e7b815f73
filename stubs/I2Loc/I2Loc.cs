// Stand-in for the I2 Localization plug-in (namespace I2.Loc): the files only import the namespace.
namespace I2.Loc
{
	// A namespace reaches other assemblies only through a type in it; this one carries I2.Loc and has
	// no members because no file calls the plug-in.
	internal static class LocalizationManager
	{
	}
}
