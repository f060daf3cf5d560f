/*
 * Declares three empty internal interfaces whose types serve as keys for looking up geolocation
 * bridge creators.
 */
namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
{
    internal interface IGeolocationServerBase
    {
    }
    internal interface ICreateGeolocationServerBase
    {
    }
    internal interface ILoadGeolocationServerBase
    {
    }
}
