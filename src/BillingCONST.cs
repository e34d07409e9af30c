/// <summary>
/// Holds the store plugin's Java package name as a shared, writable static string.
/// </summary>
public class BillingCONST
{
	public static string PLUGIN_PKG = "com.seltalio.androidstorekit";
}
