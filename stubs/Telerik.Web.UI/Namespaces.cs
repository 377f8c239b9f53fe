// Stand-in for namespaces of Telerik's suite that SRMP's pages import but take nothing from.
namespace Telerik.Web
{
    internal static class NamespaceMarker { }
}

namespace Telerik.Web.UI.Grid
{
    internal static class NamespaceMarker { }
}

namespace Telerik.Charting.OfficeIntegration
{
    internal static class NamespaceMarker { }
}
