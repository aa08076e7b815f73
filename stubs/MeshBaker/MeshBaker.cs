// Stand-in for the Mesh Baker plug-in (namespace DigitalOpus.MB.Core): the files only import the namespace.
namespace DigitalOpus.MB.Core
{
	// A namespace reaches other assemblies only through a type in it; this one carries
	// DigitalOpus.MB.Core and has no members because no file calls the plug-in.
	internal static class MB2_Log
	{
	}
}
