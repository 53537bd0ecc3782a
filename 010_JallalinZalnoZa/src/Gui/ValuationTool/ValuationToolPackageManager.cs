/*
 * Tracks the valuation tool's packages. AllPackagesRecieved is true once every package reports
 * Recieved, and also when the list is empty. ProductionPackage returns the first production
 * package, or null if there is none.
 */
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    class ValuationToolPackageManager
    {
        /// <summary>
        /// A static, writable field, read by ValuationToolProductionPackage both as an axis item
        /// and as its value field.
        /// </summary>
        public static uint ProductionID = 3089696;

        private List<IValuationToolPackage> packages = new List<IValuationToolPackage>();

        public bool AllPackagesRecieved
        {
            get
            {
                foreach (IValuationToolPackage package in packages)
                {
                    if (!package.Recieved)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public ValuationToolProductionPackage ProductionPackage
        {
            get
            {
                foreach (IValuationToolPackage package in packages)
                {
                    if (package is ValuationToolProductionPackage)
                    {
                        return package as ValuationToolProductionPackage;
                    }
                }
                return null;
            }
        }
    }
}
