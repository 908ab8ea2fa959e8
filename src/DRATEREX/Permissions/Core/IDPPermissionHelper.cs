/*
 * Declares permission checks and requests; the result of a request arrives through OnAuthorized or
 * OnDenied.
 */
namespace DRATEREX.Permissions.Core {
    public interface IDPPermissionHelper {
	    event System.Action<string> OnAuthorized;
	    event System.Action<string> OnDenied;
        void ShowAppSettings();
	    bool HasPermission(string permission);
	    void RequestPermission(string permission);
	    bool CanRequestPermission(string permission);
    }
}
