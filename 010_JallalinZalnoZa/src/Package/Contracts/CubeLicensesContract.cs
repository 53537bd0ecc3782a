/*
 * A data shape holding an array of cube licenses, each with an id, a name, an enabled flag and a
 * trial flag.
 */
namespace Jallalin.ZalnoZa.Package.Contracts
{
    public class CubeLicensesContract
    {
        public CubeLicense[] CubeLicenses { get; set; }

        public class CubeLicense
        {
            public int Id { get; set; }

            public string Name { get; set; }

            public bool IsLicenseEnabled { get; set; }

            public bool IsCubeTrial { get; set; }
        }
    }
}
