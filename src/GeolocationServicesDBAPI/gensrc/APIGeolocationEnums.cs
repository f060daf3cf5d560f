/*
 * Declares four memberless internal geolocation enums; each has only the default zero value.
 */
namespace Autodesk.Revit.Proxy.DB.Geolocation
{
    internal enum GeolocationTypeProxy
    {
    }
    internal enum GeolocationErrorProxy
    {
    }
    internal enum CrsEncodingTypeProxy
    {
    }
    internal enum ScaleFactorEstimationMethodProxy
    {
    }
}
