/*
 * Kinds of data source failure: rights, permission, license, user, DNS, SSL, network, server,
 * data, database or unknown.
 */
namespace DALDARA.Mobile.Model
{
    public enum DataSourceStatus
    {
        InsufficientRights,
        NoPermission,
        NoLicense,
        UnauthorizedUser,
        DnsError,
        SslError,
        NetworkTimeout,
        NetworkUnavailable,
        NetworkError,
        InvalidServer,
        InvalidUser,
        MissingData,
        DatabaseError,
        UnknownError
    }
}
