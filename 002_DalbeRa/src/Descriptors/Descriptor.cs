/*
 * Plain property holders with no logic. CompanyMeta carries an id, a name and an optional
 * watermarking number. ProductDistributionMeta carries a user's identity, contact and portal login
 * fields, a company, a from/to date pair and product naming fields, none of them checked here.
 */
using System;

namespace DalbeRa.Descriptors
{
    public class CompanyMeta
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public int? WatermarkingNumber { get; set; }
    }

    public class ProductDistributionMeta
    {
        public int UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string EmailAddress { get; set; }
        public string ClientPortalUsername { get; set; }
        public string ClientPortalPassword { get; set; }
        public string Company { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string CategoryName { get; set; }
    }
}
