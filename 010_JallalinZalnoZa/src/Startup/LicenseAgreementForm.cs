namespace Jallalin.ZalnoZa.Startup
{
    internal delegate void LicenseAgreementAcceptedHandler();
}
