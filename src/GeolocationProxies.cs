/*
 * Wraps native geolocation objects in disposable managed proxies. Each proxy either owns its
 * native pointer or reaches it through a separately allocated weak link. Owned proxies keep the
 * raw pointer in m_pOwnedObject. Non-owning proxies hand the pointer to a weak pointer class,
 * which resolves it on every access and throws InvalidObjectExceptionProxy when the link or its
 * target is gone. Dispose(true) releases the owned object first and the weak link last. Finalizers
 * call Dispose(false), which either passes an owned object to a discard routine or frees it,
 * depending on what the native side reports. Derived proxies only reinterpret the pointer type and
 * chain their disposal up to the base proxy.
 */
using System;
using System.Runtime.InteropServices;
namespace Autodesk.Revit{
/// <summary>
/// Keeps a natively allocated link that records a GeolocationData pointer, so a non-owning proxy
/// can later ask whether that object still resolves. The link is released at most once.
/// </summary>
internal class GeolocationDataWeakPointer:IDisposable{
/// <summary>
/// Non-null while the link is live. It is cleared by deleteWeakPointer, after which every check on
/// this instance reports invalid.
/// </summary>
private unsafe TagCache*m_weakPtr=null;
/// <summary>
/// Allocates an 8-byte block and lets SetGeolocationDataPointer record ptr in it. The instance
/// keeps the returned link, not ptr itself. The owning proxy passes null here.
/// </summary>
internal unsafe GeolocationDataWeakPointer(GeolocationData*ptr){m_weakPtr=Module1.SetGeolocationDataPointer((TagCache*)Module1.AllocateMemory(8),ptr);}
/// <summary>
/// Runs only when Dispose was never called, because Dispose suppresses finalization. It releases
/// the link the same way Dispose does.
/// </summary>
~GeolocationDataWeakPointer(){Dispose(false);}
/// <summary>
/// Short-circuits on a released link before calling GetGeolocationDataPointer, so a disposed
/// instance returns false without touching the freed block. KeepAlive keeps this instance reachable
/// until the native read finishes, so the finalizer cannot delete the link mid-call.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe bool isValid(){bool val=m_weakPtr!=null&&Module1.GetGeolocationDataPointer(m_weakPtr)!=null;GC.KeepAlive(this);return val;}
void DestroyPointer(){try{deleteWeakPointer();}finally{}}
void FinalizePointer(){try{deleteWeakPointer();}finally{}}
/// <summary>
/// Tells two failures apart. A released link throws with the "managed object" message. A live link
/// whose target no longer resolves throws with the deleted-or-undone message. A caller therefore
/// never receives null.
/// </summary>
internal unsafe GeolocationData*getValidPtr(){
GeolocationData*val=null;TagCache*mgPtr=(TagCache*)m_weakPtr;
if(mgPtr==null){string message="The managed object is not valid.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,68,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeolocationData>::getValidPtr"),
message);}
// The link is reinterpreted as a ProxyLink for the lookup. Every weak pointer class in this file
// resolves through the same routine.
val=(GeolocationData*)Module1.GetReferenceableFromProxy((ProxyLink*)mgPtr);
if(val==null){string message="The referenced object is not valid, possibly because it has been deleted from the database, or its creation was undone.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,73,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeolocationData>::getValidPtr"),
message);}
GC.KeepAlive(this);
return val;
}
/// <summary>
/// The finally clears the field even when DeleteGeolocationDataLink throws. A second Dispose, or a
/// later finalizer, then finds null and does not delete the link again.
/// </summary>
private unsafe void deleteWeakPointer(){try{TagCache* lwPtr=(TagCache*)m_weakPtr;
if(lwPtr!=null){Module1.DeleteGeolocationDataLink(lwPtr,1u);
}}finally{m_weakPtr=null;}}
/// <summary>
/// Both branches do the same work. The link is native memory that has to go whether the call comes
/// from Dispose or from the finalizer.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing){deleteWeakPointer();}
else{deleteWeakPointer();}}
/// <summary>
/// Suppressing finalization after the release stops the finalizer from running the delete path a
/// second time.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}}}
namespace Autodesk.Revit.Proxy.DB.Geolocation.Services {
internal partial class GeolocationDataProxy:IDisposable{
/// <summary>
/// Created in both constructor branches, so Dispose(true) can dispose it without a null check.
/// </summary>
protected readonly Autodesk.Revit.GeolocationDataWeakPointer m_wpRefObject;
/// <summary>
/// Set only for owned objects and cleared once they are released. While set, it takes precedence
/// over the weak link in every accessor.
/// </summary>
protected unsafe GeolocationData*m_pOwnedObject=null;
/// <summary>
/// Example: with owned true the pointer goes into m_pOwnedObject and the weak link records null.
/// With owned false only the weak link records it, and ReleaseUnmanagedResources finds nothing to
/// free.
/// </summary>
unsafe internal GeolocationDataProxy(GeolocationData*
@object,[MarshalAs(UnmanagedType.U1)]bool owned){if(owned){m_pOwnedObject=@object;m_wpRefObject=new Autodesk.Revit.GeolocationDataWeakPointer(null);}
else{m_wpRefObject=new Autodesk.Revit.GeolocationDataWeakPointer(@object);}}
/// <summary>
/// Single-argument form builds a non-owning proxy.
/// </summary>
unsafe internal GeolocationDataProxy(GeolocationData*
@object):this(@object,false){}
/// <summary>
/// The finalizer path passes false, so m_wpRefObject is left to its own finalizer.
/// </summary>
~GeolocationDataProxy(){Dispose(false);}
/// <summary>
/// Only an owned object is touched, and the field is cleared at the end, so a second call is a
/// no-op. On the Dispose path the object is reset and freed here. On the finalizer path, an
/// application handle sends it to DiscardGeolocationData. Without a handle, it is freed only if
/// IsNativeRuntimeReady reports true. Otherwise the pointer is just dropped.
/// </summary>
internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)]bool disposing){
GeolocationData*val;
GeolocationData*mgPtr=(GeolocationData*)m_pOwnedObject;
if(mgPtr!=null){
// Reset runs before FreeGeoData because the block must not be read after it is freed.
if(disposing){GeolocationData*rawPtr=mgPtr;Module1.ResetGeolocationData(rawPtr);Module1.FreeGeoData(
(void*)rawPtr);}
else if (Module1.GetRevitApplicationHandle()!=null) {DiscardedObjectsHospice*dohPtr=Module1.GetHospiceFromApplication(Module1.GetRevitApplicationHandle());
GeolocationData*rawPtr=(GeolocationData*)m_pOwnedObject;Module1.DiscardGeolocationData(dohPtr,rawPtr);
}else if(Module1.IsNativeRuntimeReady()){val=(GeolocationData*)m_pOwnedObject;
if((val!=null)){Module1.ResetGeolocationData(val);Module1.FreeGeoData((void*)val);}}
// Once this is null, IsValidObject and getValidObject fall back to the weak link.
m_pOwnedObject=null;}}
/// <summary>
/// Used by Dispose(true). It suppresses finalization so the finalizer cannot release the owned
/// object a second time.
/// </summary>
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
/// <summary>
/// Example: an undisposed proxy built with owned true returns true without any native call. A
/// non-owning proxy defers to the weak link's check, which never throws.
/// </summary>
public unsafe bool IsValidObject{
[return: MarshalAs(UnmanagedType.U1)]
get{
bool val=false;if((m_pOwnedObject!=null)){val=true;}
else{val=m_wpRefObject.isValid();}
GC.KeepAlive(this);
return val;
}}
/// <summary>
/// Prefers the owned pointer and otherwise resolves through the weak link. Both cases of a failing
/// link throw inside getValidPtr rather than returning null. KeepAlive keeps the proxy reachable
/// until the pointer has been obtained.
/// </summary>
protected unsafe GeolocationData*
getValidObject(){
GeolocationData*val=null;
if((m_pOwnedObject==null)){val=(GeolocationData*)m_wpRefObject.getValidPtr();
}else{val=(GeolocationData*)m_pOwnedObject;}
if((val==null)){string message="Cannot access disposed object of type GeolocationData.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIGeolocationDataProxy.cpp"
,113,"Autodesk::Revit::Proxy::DB::Geolocation::Services::GeolocationDataProxy::getValidObject"),
message);}
GC.KeepAlive(this);return val;
}
/// <summary>
/// Typed accessor for callers. It throws exactly as getValidObject does.
/// </summary>
internal unsafe GeolocationData*
getNativeObjectAsGeolocationData(){return (GeolocationData*)getValidObject();
}
/// <summary>
/// The finally disposes the weak link even if releasing the owned object throws. The finalizer
/// branch leaves m_wpRefObject alone, because finalization order between the two objects is not
/// guaranteed.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){
if (disposing) {try{DisposeNative();}finally{m_wpRefObject.Dispose();}}
else{ReleaseUnmanagedResources(false);}}
/// <summary>
/// Dispose(bool) is virtual, so a derived proxy's override runs first and reaches this class
/// through base.Dispose.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);
GC.KeepAlive(this);}}
/// <summary>
/// Adds only a narrower pointer type. Its own release does nothing, so the owned object is still
/// released by GeolocationDataProxy.
/// </summary>
internal class CreateGeolocationDataProxy:GeolocationDataProxy{
/// <summary>
/// The pointer cast reinterprets the same address, and owned passes straight through to the base
/// constructor.
/// </summary>
unsafe internal CreateGeolocationDataProxy(CreateGeolocationData*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((GeolocationData*)@object,owned){}
/// <summary>
/// Non-owning, like the single-argument base constructor.
/// </summary>
unsafe internal CreateGeolocationDataProxy(CreateGeolocationData*
@object):base((GeolocationData*)@object){}
/// <summary>
/// Calls this class's empty release and then suppresses finalization. The actual freeing happens
/// later in base.Dispose.
/// </summary>
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
/// <summary>
/// Declared virtual without override, so it hides the base method rather than replacing it. Calls
/// made inside GeolocationDataProxy still dispatch to the base release. This empty version runs
/// only from this class's own code.
/// </summary>
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// Runs the empty local release, then base.Dispose(true), which frees the owned object and the weak
/// link. The finalizer branch chains the same way with false.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
/// <summary>
/// The same chain one level deeper. Its Dispose runs its own empty release, then
/// CreateGeolocationDataProxy's, then finally GeolocationDataProxy's.
/// </summary>
internal class AdvancedGeolocationDataProxy:CreateGeolocationDataProxy{
unsafe internal AdvancedGeolocationDataProxy(AdvancedGeolocationData*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((CreateGeolocationData*)@object,owned){}
/// <summary>
/// Returns the validated pointer reinterpreted as AdvancedGeolocationData. It does no type check of
/// its own and throws rather than returning null.
/// </summary>
internal unsafe AdvancedGeolocationData*
getNativeObjectAsAdvancedGeolocationData(){return (AdvancedGeolocationData*)getValidObject();}
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// In both branches the derived class runs first and the base last, so the base release is what
/// frees anything.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
/// <summary>
/// Same shape as the advanced variant, viewing the pointer as BasicGeolocationData.
/// </summary>
internal class BasicGeolocationDataProxy:CreateGeolocationDataProxy{
unsafe internal BasicGeolocationDataProxy(BasicGeolocationData*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((CreateGeolocationData*)@object,owned){}
/// <summary>
/// Throws through getValidObject when the object is owned-and-released or the link no longer
/// resolves.
/// </summary>
internal unsafe BasicGeolocationData*
getNativeObjectAsBasicGeolocationData(){return (BasicGeolocationData*)getValidObject();}
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// Chains to CreateGeolocationDataProxy, which in turn reaches the base release.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
}//namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
namespace Autodesk.Revit{
internal partial class GeographicalCoordinateWeakPointer:IDisposable{
/// <summary>
/// Weak link for a GeographicalCoordinate. Null once deleteWeakPointer has run.
/// </summary>
private unsafe OffsetTable*m_weakPtr=null;
/// <summary>
/// Records a null pointer. Owning coordinate proxies use this form.
/// </summary>
internal unsafe GeographicalCoordinateWeakPointer():this(null){}
/// <summary>
/// Allocates the 8-byte link block and lets SetCoordinatePointer record ptr in it.
/// </summary>
internal unsafe GeographicalCoordinateWeakPointer(GeographicalCoordinate*ptr){m_weakPtr=Module1.SetCoordinatePointer((OffsetTable*)Module1.AllocateMemory(8),ptr);}
~GeographicalCoordinateWeakPointer(){Dispose(false);}
/// <summary>
/// Checks for a released link first, so GetCoordinatePointer is never called on freed memory.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe bool isValid(){bool val=m_weakPtr!=null&&Module1.GetCoordinatePointer(m_weakPtr)!=null;GC.KeepAlive(this);return val;}
void DestroyPointer(){try{deleteWeakPointer();}finally{}}
void FinalizePointer(){try{deleteWeakPointer();}finally{}}
/// <summary>
/// Throws with the "managed object" message for a released link, and with the deleted-or-undone
/// message when the link no longer resolves.
/// </summary>
internal unsafe GeographicalCoordinate*getValidPtr(){
GeographicalCoordinate*val=null;OffsetTable*mgPtr=(OffsetTable*)m_weakPtr;
if(mgPtr==null){string message="The managed object is not valid.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,68,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeographicalCoordinate>::getValidPtr"),
message);}
// Resolves through the shared ProxyLink lookup, as the other weak pointers do.
val=(GeographicalCoordinate*)Module1.GetReferenceableFromProxy((ProxyLink*)mgPtr);
if(val==null){string message="The referenced object is not valid, possibly because it has been deleted from the database, or its creation was undone.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,73,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeographicalCoordinate>::getValidPtr"),
message);}
GC.KeepAlive(this);
return val;
}
/// <summary>
/// Clearing the field in finally makes repeated disposal skip DeleteCoordinateLink.
/// </summary>
private unsafe void deleteWeakPointer(){try{OffsetTable* lwPtr=(OffsetTable*)m_weakPtr;
if(lwPtr!=null){Module1.DeleteCoordinateLink(lwPtr,1u);
}}finally{m_weakPtr=null;}}
/// <summary>
/// Both branches release the native link.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing){deleteWeakPointer();}
else{deleteWeakPointer();}}
/// <summary>
/// Suppressing finalization prevents a second release from the finalizer.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}}}
namespace Autodesk.Revit.Proxy.DB.Geolocation {
/// <summary>
/// Coordinate proxy that follows the same owned-or-weak rules as the geolocation data proxy.
/// </summary>
internal class GeographicalCoordinateProxy:IDisposable{
protected readonly Autodesk.Revit.GeographicalCoordinateWeakPointer m_wpRefObject;
protected unsafe GeographicalCoordinate*m_pOwnedObject=null;
/// <summary>
/// Owned objects get a weak pointer from the parameterless constructor. Non-owned objects are
/// recorded only in the weak link.
/// </summary>
unsafe internal GeographicalCoordinateProxy(GeographicalCoordinate*
@object,[MarshalAs(UnmanagedType.U1)]bool owned){if(owned){m_pOwnedObject=@object;m_wpRefObject=new Autodesk.Revit.GeographicalCoordinateWeakPointer();}
else{m_wpRefObject=new Autodesk.Revit.GeographicalCoordinateWeakPointer(@object);}}
/// <summary>
/// Runs only if Dispose was skipped, and does not touch the weak link.
/// </summary>
~GeographicalCoordinateProxy(){Dispose(false);}
/// <summary>
/// Used by Dispose(true). It releases with disposing true and stops later finalization.
/// </summary>
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
/// <summary>
/// Releases only an owned coordinate and then clears the field, so a repeated call does nothing.
/// </summary>
internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)]bool disposing){
GeographicalCoordinate*val;
GeographicalCoordinate*mgPtr=(GeographicalCoordinate*)m_pOwnedObject;
if(mgPtr!=null){
// Reset precedes FreeGeoData so the coordinate is never touched after its memory is freed.
if(disposing){GeographicalCoordinate*rawPtr=mgPtr;Module1.ResetCoordinate(rawPtr);Module1.FreeGeoData(
(void*)rawPtr);}
else if (Module1.GetRevitApplicationHandle()!=null) {DiscardedObjectsHospice*dohPtr=Module1.GetHospiceFromApplication(Module1.GetRevitApplicationHandle());
// Finalizer path with an application handle. The coordinate goes to DiscardCoordinate instead of
// being freed here.
GeographicalCoordinate*rawPtr=(GeographicalCoordinate*)m_pOwnedObject;Module1.DiscardCoordinate(dohPtr,rawPtr);
}else if(Module1.IsNativeRuntimeReady()){val=(GeographicalCoordinate*)m_pOwnedObject;
// Fallback without a handle. It frees only if the native runtime reports ready.
if((val!=null)){Module1.ResetCoordinate(val);Module1.FreeGeoData((void*)val);}}
// After this, accessors resolve through the weak link.
m_pOwnedObject=null;}}
/// <summary>
/// Returns early for an owned object, so KeepAlive and the native call happen only on the weak
/// path.
/// </summary>
public unsafe bool IsValidObject{
[return: MarshalAs(UnmanagedType.U1)]
get{
if((m_pOwnedObject!=null)){return true;}
bool val=m_wpRefObject.isValid();GC.KeepAlive(this);return val;
}}
/// <summary>
/// Returns the owned pointer if set. Otherwise getValidPtr either resolves the link or throws.
/// </summary>
protected unsafe GeographicalCoordinate*
getValidObject(){
GeographicalCoordinate*val=null;
if((m_pOwnedObject==null)){val=(GeographicalCoordinate*)m_wpRefObject.getValidPtr();
}else{val=(GeographicalCoordinate*)m_pOwnedObject;}
if((val==null)){string message="Cannot access disposed object of type GeographicalCoordinate.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIGeographicalCoordinateProxy.cpp"
,141,"Autodesk::Revit::Proxy::DB::Geolocation::GeographicalCoordinateProxy::getValidObject"),
message);}
GC.KeepAlive(this);return val;}
/// <summary>
/// Typed accessor with the same throwing behavior as getValidObject.
/// </summary>
internal unsafe GeographicalCoordinate*
getNativeObjectAsGeographicalCoordinate(){
return (GeographicalCoordinate*)getValidObject();}
/// <summary>
/// The finally guarantees the weak link is disposed even if the owned release throws.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{m_wpRefObject.Dispose();}}
else{ReleaseUnmanagedResources(false);}}
/// <summary>
/// Suppresses finalization after a complete Dispose(true).
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);
GC.KeepAlive(this);}}
/// <summary>
/// Coordinate-independent geolocation proxy on GeolocationBaseProxy, viewing its pointer as
/// BasicGeolocation.
/// </summary>
internal class BasicGeolocationProxy:GeolocationBaseProxy{
unsafe internal BasicGeolocationProxy(BasicGeolocation*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((GeolocationBase*)@object,owned){}
/// <summary>
/// Creates a new native object with CreateBasicGeolocation and passes owned true.
/// </summary>
unsafe internal BasicGeolocationProxy():base((GeolocationBase*)Module1.CreateBasicGeolocation(),true){}
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
/// <summary>
/// Hides rather than overrides, so the base class's own release calls are unaffected.
/// </summary>
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// Runs the empty local release, then the base Dispose with the same flag.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
/// <summary>
/// Has only a constructor, with no creating form and no disposal override of its own.
/// </summary>
internal class AdvancedGeolocationProxy:GeolocationBaseProxy{
unsafe internal AdvancedGeolocationProxy(AdvancedGeolocation*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((GeolocationBase*)@object,owned){}}
}//namespace Autodesk.Revit.Proxy.DB.Geolocation
namespace Autodesk.Revit{
internal partial class GeolocationBoundingBoxWeakPointer:IDisposable{
/// <summary>
/// Weak link for a GeolocationBoundingBox. Null after release.
/// </summary>
private unsafe IndexCache*m_weakPtr=null;
/// <summary>
/// Records a null pointer for owning bounding box proxies.
/// </summary>
internal unsafe GeolocationBoundingBoxWeakPointer():this(null){}
/// <summary>
/// Allocates the 8-byte link block and lets SetBoundingBoxPointer record ptr in it.
/// </summary>
internal unsafe GeolocationBoundingBoxWeakPointer(GeolocationBoundingBox*ptr){m_weakPtr=Module1.SetBoundingBoxPointer((IndexCache*)Module1.AllocateMemory(8),ptr);}
~GeolocationBoundingBoxWeakPointer(){Dispose(false);}
/// <summary>
/// Short-circuits on a released link before calling GetBoundingBoxPointer.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe bool isValid(){bool val=m_weakPtr!=null&&Module1.GetBoundingBoxPointer(m_weakPtr)!=null;GC.KeepAlive(this);return val;}
void DestroyPointer(){try{deleteWeakPointer();}finally{}}
void FinalizePointer(){try{deleteWeakPointer();}finally{}}
/// <summary>
/// Distinguishes a released link from a link whose target no longer resolves, throwing a different
/// message for each.
/// </summary>
internal unsafe GeolocationBoundingBox*getValidPtr(){
GeolocationBoundingBox*val=null;IndexCache*mgPtr=(IndexCache*)m_weakPtr;
if(mgPtr==null){string message="The managed object is not valid.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,68,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeolocationBoundingBox>::getValidPtr"),
message);}
// Resolves through the shared ProxyLink lookup.
val=(GeolocationBoundingBox*)Module1.GetReferenceableFromProxy((ProxyLink*)mgPtr);
if(val==null){string message="The referenced object is not valid, possibly because it has been deleted from the database, or its creation was undone.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,73,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeolocationBoundingBox>::getValidPtr"),
message);}
GC.KeepAlive(this);
return val;
}
/// <summary>
/// The finally nulls the link so DeleteBoundingBoxLink runs at most once.
/// </summary>
private unsafe void deleteWeakPointer(){try{IndexCache* lwPtr=(IndexCache*)m_weakPtr;
if(lwPtr!=null){Module1.DeleteBoundingBoxLink(lwPtr,1u);
}}finally{m_weakPtr=null;}}
/// <summary>
/// Both disposal paths delete the link.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing){deleteWeakPointer();}
else{deleteWeakPointer();}}
/// <summary>
/// Finalization is suppressed only after the link is released.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}}}
namespace Autodesk.Revit.Proxy.DB.Geolocation {
/// <summary>
/// Bounding box proxy with the same owned-or-weak rules.
/// </summary>
internal class GeolocationBoundingBoxProxy:IDisposable{
protected readonly Autodesk.Revit.GeolocationBoundingBoxWeakPointer m_wpRefObject;
protected unsafe GeolocationBoundingBox*m_pOwnedObject=null;
/// <summary>
/// Example: with owned false the proxy never frees the box, so ReleaseUnmanagedResources finds
/// m_pOwnedObject null.
/// </summary>
unsafe internal GeolocationBoundingBoxProxy(GeolocationBoundingBox*
@object,[MarshalAs(UnmanagedType.U1)]bool owned){if(owned){m_pOwnedObject=@object;m_wpRefObject=new Autodesk.Revit.GeolocationBoundingBoxWeakPointer();}
else{m_wpRefObject=new Autodesk.Revit.GeolocationBoundingBoxWeakPointer(@object);}}
/// <summary>
/// Finalizer passes false and leaves the weak link to its own finalizer.
/// </summary>
~GeolocationBoundingBoxProxy(){Dispose(false);}
/// <summary>
/// Used by Dispose(true). It releases the owned box and suppresses finalization.
/// </summary>
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
/// <summary>
/// Same release rules as the other proxies, except the owned box is freed with FreeAdvancedBuffer
/// after ResetBoundingBox.
/// </summary>
internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)]bool disposing){
GeolocationBoundingBox*val;
GeolocationBoundingBox*mgPtr=(GeolocationBoundingBox*)m_pOwnedObject;
if(mgPtr!=null){
// Dispose path: reset the box, then free it.
if(disposing){GeolocationBoundingBox*rawPtr=mgPtr;Module1.ResetBoundingBox(rawPtr);Module1.FreeAdvancedBuffer(
(void*)rawPtr);}
else if (Module1.GetRevitApplicationHandle()!=null) {DiscardedObjectsHospice*dohPtr=Module1.GetHospiceFromApplication(Module1.GetRevitApplicationHandle());
// Finalizer path with an application handle hands the box to DiscardBoundingBox.
GeolocationBoundingBox*rawPtr=(GeolocationBoundingBox*)m_pOwnedObject;Module1.DiscardBoundingBox(dohPtr,rawPtr);
}else if(Module1.IsNativeRuntimeReady()){val=(GeolocationBoundingBox*)m_pOwnedObject;
// Without a handle, the box is freed only when the native runtime reports ready.
if((val!=null)){Module1.ResetBoundingBox(val);Module1.FreeAdvancedBuffer((void*)val);}}
// Clearing makes later releases no-ops and sends accessors to the weak link.
m_pOwnedObject=null;}}
/// <summary>
/// An owned box is reported valid without any native call.
/// </summary>
public unsafe bool IsValidObject{
[return: MarshalAs(UnmanagedType.U1)]
get{
if((m_pOwnedObject!=null)){return true;}
bool val=m_wpRefObject.isValid();GC.KeepAlive(this);return val;
}}
/// <summary>
/// Throws instead of returning null when nothing valid can be reached.
/// </summary>
protected unsafe GeolocationBoundingBox*
getValidObject(){
GeolocationBoundingBox*val=null;
if((m_pOwnedObject==null)){val=(GeolocationBoundingBox*)m_wpRefObject.getValidPtr();
}else{val=(GeolocationBoundingBox*)m_pOwnedObject;}
if((val==null)){string message="Cannot access disposed object of type GeolocationBoundingBox.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIGeolocationBoundingBoxProxy.cpp"
,172,"Autodesk::Revit::Proxy::DB::Geolocation::GeolocationBoundingBoxProxy::getValidObject"),
message);}
GC.KeepAlive(this);return val;}
/// <summary>
/// Typed accessor that throws through getValidObject.
/// </summary>
internal unsafe GeolocationBoundingBox*
getNativeObjectAsGeolocationBoundingBox(){
return (GeolocationBoundingBox*)getValidObject();}
/// <summary>
/// The weak link is disposed in finally, after the owned box has been handled.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{m_wpRefObject.Dispose();}}
else{ReleaseUnmanagedResources(false);}}
/// <summary>
/// Dispose(true) runs first, then finalization is suppressed.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);
GC.KeepAlive(this);}}}
namespace Autodesk.Revit.Proxy.DB.Geolocation.Services {
/// <summary>
/// Another CreateGeolocationDataProxy variant, viewing the pointer as DerivedGeolocationData.
/// </summary>
internal class DerivedGeolocationDataProxy:CreateGeolocationDataProxy{
unsafe internal DerivedGeolocationDataProxy(DerivedGeolocationData*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((CreateGeolocationData*)@object,owned){}
/// <summary>
/// Returns the validated pointer reinterpreted as DerivedGeolocationData.
/// </summary>
internal unsafe DerivedGeolocationData*
getNativeObjectAsDerivedGeolocationData(){return (DerivedGeolocationData*)getValidObject();}
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// Local release first, then CreateGeolocationDataProxy's Dispose, which chains down to the base
/// release.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
}//namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
namespace Autodesk.Revit.Proxy.DB.Geolocation {
/// <summary>
/// Proxy on GeolocationBaseProxy viewing its pointer as DerivedGeolocation.
/// </summary>
internal class DerivedGeolocationProxy:GeolocationBaseProxy {
unsafe internal DerivedGeolocationProxy(DerivedGeolocation*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((GeolocationBase*)@object,owned){}
/// <summary>
/// Creates a native object with CreateDerivedGeolocation and passes owned true.
/// </summary>
unsafe internal DerivedGeolocationProxy():base((GeolocationBase*)Module1.CreateDerivedGeolocation(),true){}
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// Runs the empty local release, then base.Dispose with the same flag.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
}//namespace Autodesk.Revit.Proxy.DB.Geolocation
namespace Autodesk.Revit.Proxy.DB.Geolocation.Services {
/// <summary>
/// CreateGeolocationDataProxy variant viewing the pointer as EngineeringGeolocationData.
/// </summary>
internal class EngineeringGeolocationDataProxy:CreateGeolocationDataProxy{
unsafe internal EngineeringGeolocationDataProxy(EngineeringGeolocationData*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((CreateGeolocationData*)@object,owned){}
/// <summary>
/// Throws rather than returning null, because it goes through getValidObject.
/// </summary>
internal unsafe EngineeringGeolocationData*
getNativeObjectAsEngineeringGeolocationData(){return (EngineeringGeolocationData*)getValidObject();}
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// Disposal chains upward in both branches, so the base release does the freeing.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
}//namespace Autodesk.Revit.Proxy.DB.Geolocation.Services
namespace Autodesk.Revit.Proxy.DB.Geolocation {
/// <summary>
/// Proxy on GeolocationBaseProxy viewing its pointer as EngineeringGeolocation.
/// </summary>
internal class EngineeringGeolocationProxy:GeolocationBaseProxy {
unsafe internal EngineeringGeolocationProxy(EngineeringGeolocation*
@object,[MarshalAs(UnmanagedType.U1)]bool owned)
:base((GeolocationBase*)@object,owned){}
/// <summary>
/// Creates a native object with CreateEngineeringGeolocation and passes owned true.
/// </summary>
unsafe internal EngineeringGeolocationProxy():base((GeolocationBase*)Module1.CreateEngineeringGeolocation(),true){}
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}
finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
internal virtual void
ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1) ] bool disposing){}
/// <summary>
/// Runs the empty local release before the base Dispose.
/// </summary>
protected override void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{base.Dispose(true);}}
else{try {ReleaseUnmanagedResources(false);}finally{
base.Dispose(false);}}}}
}//namespace Autodesk.Revit.Proxy.DB.Geolocation
namespace Autodesk.Revit{
internal partial class GeolocationJsonRecordWeakPointer:IDisposable{
/// <summary>
/// Weak link for a GeolocationJsonRecord. Null after release.
/// </summary>
private unsafe BitmapCursor*m_weakPtr=null;
/// <summary>
/// Records a null pointer for owning JSON record proxies.
/// </summary>
internal unsafe GeolocationJsonRecordWeakPointer():this(null){}
/// <summary>
/// Allocates the 8-byte link block and lets SetJsonRecordPointer record ptr in it.
/// </summary>
internal unsafe GeolocationJsonRecordWeakPointer(GeolocationJsonRecord*ptr){m_weakPtr=Module1.SetJsonRecordPointer((BitmapCursor*)Module1.AllocateMemory(8),ptr);}
~GeolocationJsonRecordWeakPointer(){Dispose(false);}
/// <summary>
/// Checks the link before calling GetJsonRecordPointer, and keeps this instance alive through the
/// call.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal unsafe bool isValid(){bool val=m_weakPtr!=null&&Module1.GetJsonRecordPointer(m_weakPtr)!=null;GC.KeepAlive(this);return val;}
void DestroyPointer(){try{deleteWeakPointer();}finally{}}
void FinalizePointer(){try{deleteWeakPointer();}finally{}}
/// <summary>
/// Two separate throws: one for a released link, one for a link whose target no longer resolves.
/// </summary>
internal unsafe GeolocationJsonRecord*getValidPtr(){
GeolocationJsonRecord*val=null;BitmapCursor*mgPtr=(BitmapCursor*)m_weakPtr;
if(mgPtr==null){string message="The managed object is not valid.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,68,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeolocationJsonRecord>::getValidPtr"),
message);}
// Resolves through the shared ProxyLink lookup.
val=(GeolocationJsonRecord*)Module1.GetReferenceableFromProxy((ProxyLink*)mgPtr);
if(val==null){string message="The referenced object is not valid, possibly because it has been deleted from the database, or its creation was undone.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\Source\\GeolocationServicesDBAPIManagedWeakPointer.h"
,73,"Autodesk::Revit::GeolocationServicesDBAPIManagedWeakPointer<class GeolocationJsonRecord>::getValidPtr"),
message);}
GC.KeepAlive(this);
return val;
}
/// <summary>
/// The finally nulls the field so DeleteJsonRecordLink is never called twice.
/// </summary>
private unsafe void deleteWeakPointer(){try{BitmapCursor* lwPtr=(BitmapCursor*)m_weakPtr;
if(lwPtr!=null){Module1.DeleteJsonRecordLink(lwPtr,1u);
}}finally{m_weakPtr=null;}}
/// <summary>
/// Both branches release the link.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing){if(disposing){deleteWeakPointer();}
else{deleteWeakPointer();}}
/// <summary>
/// Suppresses finalization once the link is gone.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);GC.KeepAlive(this);}}}
namespace Autodesk.Revit.Proxy.DB.Geolocation {
/// <summary>
/// JSON record proxy with the same owned-or-weak rules as the other proxies.
/// </summary>
internal class GeolocationJsonRecordProxy:IDisposable{
protected readonly Autodesk.Revit.GeolocationJsonRecordWeakPointer m_wpRefObject;
protected unsafe GeolocationJsonRecord*m_pOwnedObject=null;
/// <summary>
/// Owned records are released by this proxy. Non-owned ones are only observed through the weak
/// link.
/// </summary>
unsafe internal GeolocationJsonRecordProxy(GeolocationJsonRecord*
@object,[MarshalAs(UnmanagedType.U1)]bool owned){if(owned){m_pOwnedObject=@object;m_wpRefObject=new Autodesk.Revit.GeolocationJsonRecordWeakPointer();}
else{m_wpRefObject=new Autodesk.Revit.GeolocationJsonRecordWeakPointer(@object);}}
/// <summary>
/// Finalizer passes false and leaves the weak link alone.
/// </summary>
~GeolocationJsonRecordProxy(){Dispose(false);}
/// <summary>
/// Used by Dispose(true). It releases with disposing true and suppresses finalization.
/// </summary>
void DisposeNative(){try{ReleaseUnmanagedResources(true);GC.SuppressFinalize(this);}finally{}}
void FinalizeNative(){try {ReleaseUnmanagedResources(false);}finally {}}
/// <summary>
/// Same release rules as the other proxies, but the owned record is freed with FreeBlock after
/// ResetJsonRecord.
/// </summary>
internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)]bool disposing){
GeolocationJsonRecord*val;
GeolocationJsonRecord*mgPtr=(GeolocationJsonRecord*)m_pOwnedObject;
if(mgPtr!=null){
// Reset the record before freeing its block.
if(disposing){GeolocationJsonRecord*rawPtr=mgPtr;Module1.ResetJsonRecord(rawPtr);Module1.FreeBlock(
(void*)rawPtr);}
else if (Module1.GetRevitApplicationHandle()!=null) {DiscardedObjectsHospice*dohPtr=Module1.GetHospiceFromApplication(Module1.GetRevitApplicationHandle());
// Finalizer path with an application handle gives the record to DiscardJsonRecord.
GeolocationJsonRecord*rawPtr=(GeolocationJsonRecord*)m_pOwnedObject;Module1.DiscardJsonRecord(dohPtr,rawPtr);
}else if(Module1.IsNativeRuntimeReady()){val=(GeolocationJsonRecord*)m_pOwnedObject;
// Frees directly only when the native runtime reports ready.
if((val!=null)){Module1.ResetJsonRecord(val);Module1.FreeBlock((void*)val);}}
// Clearing the field makes repeat releases no-ops.
m_pOwnedObject=null;}}
/// <summary>
/// Owned records count as valid. Otherwise the weak link decides.
/// </summary>
public unsafe bool IsValidObject{
[return: MarshalAs(UnmanagedType.U1)]
get{
if((m_pOwnedObject!=null)){return true;}
bool val=m_wpRefObject.isValid();GC.KeepAlive(this);return val;
}}
/// <summary>
/// Prefers the owned pointer. Otherwise it resolves through the weak link, which throws on failure.
/// </summary>
protected unsafe GeolocationJsonRecord*
getValidObject(){
GeolocationJsonRecord*val=null;
if((m_pOwnedObject==null)){val=(GeolocationJsonRecord*)m_wpRefObject.getValidPtr();
}else{val=(GeolocationJsonRecord*)m_pOwnedObject;}
if((val==null)){string message="Cannot access disposed object of type GeolocationJsonRecord.";
throw new Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\GeolocationServices\\GeolocationServicesDBAPI\\gensrc\\APIGeolocationJsonRecordProxy.cpp"
,190,"Autodesk::Revit::Proxy::DB::Geolocation::GeolocationJsonRecordProxy::getValidObject"),
message);}
GC.KeepAlive(this);return val;}
/// <summary>
/// Typed accessor that throws through getValidObject.
/// </summary>
internal unsafe GeolocationJsonRecord*
getNativeObjectAsGeolocationJsonRecord(){
return (GeolocationJsonRecord*)getValidObject();}
/// <summary>
/// Releases the owned record, then disposes the weak link in finally. The finalizer branch releases
/// only.
/// </summary>
protected virtual void Dispose([MarshalAs(UnmanagedType.U1) ] bool disposing){if (disposing) {
try{DisposeNative();}finally{m_wpRefObject.Dispose();}}
else{ReleaseUnmanagedResources(false);}}
/// <summary>
/// Dispose(true) runs first, then finalization is suppressed and this instance is kept alive to the
/// end.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);
GC.KeepAlive(this);}}
}//namespace Autodesk.Revit.Proxy.DB.Geolocation
