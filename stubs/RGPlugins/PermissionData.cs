// Stand-in for the RGPlugins Android permission helper: the result of a permission request.
namespace RGPlugins.Utilities
{
    public class PermissionData
    {
        public string name;
        public string Permission;
        public bool CanShowRationalDialog;

        public override string ToString()
        {
            return "PermissionData(" + Permission + ", canShowRationalDialog=" + CanShowRationalDialog + ")";
        }
    }
}
