using System.Runtime.InteropServices;

namespace CymeLix
{
    /// <summary>
    /// Coclass interface: casting a DDLiveApiClass to it, or creating it with new, reaches the COM
    /// object through IDDLiveApi.
    /// </summary>
    [ComImport]
    [Guid("434BAB46-BCF6-4887-9AC0-8F6A59FF98B8")]
    [CoClass(typeof(DDLiveApiClass))]
    public interface DDLiveApi : IDDLiveApi
    {
    }
}
