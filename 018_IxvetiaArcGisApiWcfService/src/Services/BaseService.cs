namespace Ixvetia.ArcGisApi.WcfService.Services
{
    /// <summary>
    /// Base of the WCF service implementations hosted by <see cref="WcfServer"/>.
    /// </summary>
    public abstract class BaseService : IBaseService
    {
    }
}
