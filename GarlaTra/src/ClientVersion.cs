namespace GarlaTra {
    /// <summary>
    /// The newest release on the update portal, as CheckForUpdate reads it.
    /// </summary>
    public class ClientVersion {
        public string download_url;
        public string version_number;
    }
}
