/*
 * Collects the assets that a tab's split fields select, keeps the cube answers that queries bring
 * in, and builds the web API request that queues the economic model. The constructor loads the id
 * mapping. Only when the mapping exists and a tab is active does it subscribe to the tab's data
 * changes; each change re-reads the selection and raises DataUpdate and then
 * AssetSelectionChanged. Each query is registered in a shared list before its package is sent, and
 * PackageRecieved hands every table answer to each unprocessed query with the same request id.
 * Create awaits the queued job, saves the returned workbook, raises Finished and opens the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Jallalin.ZalnoZa.Attributes;
using Jallalin.ZalnoZa.Auth.Business;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using Jallalin.ZalnoZa.Gui.TabElements;
using OfficeOpenXml;
using WelleLia.CoreApiClient;
using WelleLia.CoreApiClient.Models;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    /// <summary>
    /// Base of the valuation (economic model) generators. It takes the assets the active tab
    /// filters on, holds what the cube tells about them (infos, ownership, prices, production and
    /// economics tables, filled in as the answers arrive), queues the model on the web API and
    /// gives the generators the workbook helpers they share. The item ids come from the mapping
    /// file the server syncs into the user's system files ("name;id" lines).
    /// </summary>
    public abstract class ValuationToolGenerator
    {
        public delegate void DataUpdateHandler();
        public delegate void AssetSelectionChangedHandler(List<ValuationToolControl> controls);
        public delegate void StatusMessageUpdatedHandler(string message);
        public delegate void ShowErrorHandler(string message);
        public delegate void FinishedHandler();

        public const string MappingFileName = "ValuationToolMapping.txt";

        /// <summary>
        /// Volatile, so that a Cancel made on one thread is seen by reads of IsCancelled on
        /// another.
        /// </summary>
        private volatile bool cancelled;
        private InterpolatedMeasureField customScenario;
        private TabBase tab;

        public event DataUpdateHandler DataUpdate;
        public event AssetSelectionChangedHandler AssetSelectionChanged;
        public event StatusMessageUpdatedHandler StatusMessageUpdated;
        public event ShowErrorHandler OnShowError;
        public event FinishedHandler Finished;
        public event EventHandler Cancelled;

        protected ValuationToolGenerator()
        {
            var cubeId = UserLicense.Instance.ActiveCube?.Id ?? 0;
            // The NWE cube type is picked when the active cube's id is 213 or the cube
            // compatibility list holds 213. With no active cube the id is 0, so only the
            // compatibility list can select it.
            Cube = cubeId == 213 || CubeAccess.GetCubeCompatibility().Contains(213) ? ValuationToolCubeType.UCubeNWE : ValuationToolCubeType.UCube;

            // A missing mapping file leaves IsMappingLoaded false and gives UvtIDs an empty
            // dictionary; the price data objects are still built from it.
            var mapping = LoadMapping();
            IsMappingLoaded = mapping != null;
            UvtIDs = new ValuationToolItemIDs(mapping ?? new Dictionary<string, uint>());
            OilPriceData = new ValuationToolOilPriceData(UvtIDs);
            NglPriceData = new ValuationToolNglPriceData(UvtIDs);
            GasPriceData = new ValuationToolGasPriceData(UvtIDs);

            tab = TabPanel.MainInstance?.ActiveTab;
            // Without an active tab or a mapping, the generator neither listens to data changes
            // nor reads a selection, so Assets stays empty until ProcessEmptyAsset adds to it.
            if (tab != null && IsMappingLoaded)
            {
                tab.Manager.DataChanged += Manager_DataChanged;
                readAssetSelection();
            }
        }

        #region State

        public bool IsMappingLoaded { get; }
        public ValuationToolItemIDs UvtIDs { get; }
        public ValuationToolCubeType Cube { get; }
        public bool UseLocalTemplate { get; set; }
        public bool IsCancelled => cancelled;

        public ValuationToolScenarioType Scenario { get; protected set; }
        public string ScenarioCaption => CaptionAttribute.Get(Scenario).Text;

        public Dictionary<int, ValuationToolAsset> Assets { get; } = new Dictionary<int, ValuationToolAsset>();
        public Dictionary<int, ValuationToolAssetInfo> AssetInfos { get; } = new Dictionary<int, ValuationToolAssetInfo>();
        public Dictionary<int, ValuationToolAssetParticipation> AssetParticipations { get; } = new Dictionary<int, ValuationToolAssetParticipation>();
        public List<ValuationToolCountry> Countries { get; } = new List<ValuationToolCountry>();
        public List<ValuationToolTaxUnit> TaxUnits { get; } = new List<ValuationToolTaxUnit>();

        /// <summary>
        /// The companies the active tab filters on (id, name); empty when it filters on none.
        /// </summary>
        public Dictionary<uint, string> FilteredCompanies { get; } = new Dictionary<uint, string>();
        public Dictionary<int, float> NetDrilingLocatioins { get; } = new Dictionary<int, float>();

        public ValuationToolOilPriceData OilPriceData { get; protected set; }
        public ValuationToolNglPriceData NglPriceData { get; protected set; }
        public ValuationToolGasPriceData GasPriceData { get; protected set; }

        public DataTable ProductionDataTable { get; protected set; }
        public DataTable ProductionShaleDataTable { get; protected set; }
        public DataTable EcoDataTable { get; protected set; }
        public DataTable EcoShaleDataTable { get; protected set; }
        public DataTable EpbDataTable { get; protected set; }
        public DataTable HubProductionDataTable { get; protected set; }
        public DataTable HubEconomicsDataTable { get; protected set; }
        public DataTable WellParameterDataTable { get; protected set; }
        public DataTable SpuddedWellsDataTable { get; protected set; }
        public DataTable ComplededWellsDataTable { get; protected set; }
        public DataTable StartedWellsDataTable { get; protected set; }
        public DataTable WellsCapexDataTable { get; protected set; }
        public DataTable EconomicsWellsDataTable { get; protected set; }

        /// <summary>
        /// Gas prices are per Mcf; this turns them into a per-barrel basis.
        /// </summary>
        public Conversion EconomicsPrBblConversion => UnitsSystem.GetUnitsByName("Economics", "USD/bbl").GetDefaultConversion();

        public string TemplatePath { get; protected set; }
        public string TaxModelPath { get; protected set; }
        public string TariffModelPath { get; protected set; }
        public string ShaleModelPath { get; protected set; }

        #endregion

        #region Asset selection

        private static Dictionary<string, uint> LoadMapping()
        {
            // The file sits under the user-data SystemFiles folder, in a subfolder named after the
            // user (an empty name when there is no user name), then in Other.
            var path = FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username ?? string.Empty, "Other", MappingFileName);
            if (!File.Exists(path))
                return null;
            var mapping = new Dictionary<string, uint>();
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split(';');
                uint id;
                // Only lines with exactly one ';' and a parsable unsigned id count. Both parts are
                // trimmed, and a later duplicate name overwrites an earlier one; for example,
                // 'Asset ; 42' maps Asset to 42.
                if (parts.Length == 2 && uint.TryParse(parts[1].Trim(), out id))
                    mapping[parts[0].Trim()] = id;
            }
            return mapping;
        }

        private void Manager_DataChanged(object source, DataChangedArgs args)
        {
            readAssetSelection();
        }

        /// <summary>
        /// The assets (and companies) the active tab's rows, columns and filters hold, each with
        /// its country as far as the cube structure tells; raises DataUpdate, then
        /// AssetSelectionChanged with one row control per asset.
        /// </summary>
        private void readAssetSelection()
        {
            // DataUpdate fires before anything is cleared, and the selection is then rebuilt from
            // scratch. Assets.Clear also drops any blank assets that ProcessEmptyAsset added.
            DataUpdate?.Invoke();
            Assets.Clear();
            FilteredCompanies.Clear();
            var manager = tab.Manager;
            // Rows, columns and filters are searched in that order, and for asset and company
            // alike the first split item with the mapped id is taken.
            var fields = manager.Rows.Concat(manager.Cols).Concat(manager.Filters).OfType<SplitItem>().ToList();
            var assetField = fields.FirstOrDefault(f => f.Id == UvtIDs.Asset);
            var companyField = fields.FirstOrDefault(f => f.Id == UvtIDs.Company);
            // Companies count as filtered only when some members are excluded. With all members
            // included, FilteredCompanies stays empty and the request carries no companies.
            if (companyField != null && companyField.IncludedMembersCount < companyField.Members.Count)
            {
                foreach (var member in companyField.IncludedMembers)
                    FilteredCompanies[member.Id] = member.Name;
            }
            var controls = new List<ValuationToolControl>();
            if (assetField != null)
            {
                foreach (var member in assetField.IncludedMembers)
                {
                    // A tab asset has no REID here (null), so GetUCubeEmInputViewModel sends its
                    // short name, which is the member name. The member id is cast to int and keys
                    // Assets.
                    var asset = new ValuationToolAsset((int)member.Id, null, member.Name, member.Name, string.Empty, string.Empty, string.Empty);
                    Assets[asset.Id] = asset;
                    var control = new ValuationToolAssetNameControl { Asset = asset };
                    control.ValidateEntity();
                    controls.Add(control);
                }
            }
            AssetSelectionChanged?.Invoke(controls);
        }

        public IList<ValuationToolCountry> GetCountries()
        {
            // Returns a copy, so callers can hold or change the list without touching Countries.
            return Countries.ToList();
        }

        public IList<ValuationToolTaxUnit> GetTaxUnits()
        {
            return TaxUnits.ToList();
        }

        /// <summary>
        /// A blank asset the user typed in joins the valuation with the country, tax unit and
        /// lifecycle chosen for it.
        /// </summary>
        public void ProcessEmptyAsset(ValuationToolEmptyAssetControl control)
        {
            var asset = control.Asset;
            // With no country chosen, CountryName is null, while a missing tax unit becomes an
            // empty string.
            asset.CountryName = control.SelectedCountry?.Name;
            asset.TaxUnitName = control.SelectedTaxUnit?.Name ?? string.Empty;
            // An asset already stored under the same id is replaced, in Assets and AssetInfos
            // alike.
            Assets[asset.Id] = asset;
            AssetInfos[asset.Id] = new ValuationToolAssetInfo
            {
                AssetShortName = asset.ShortName,
                Country = asset.CountryName,
                LifeCycleCategory = control.SelectedLifecycle,
                HostAssetReID = "Unknown"
            };
        }

        #endregion

        #region Packages

        /// <summary>
        /// Answers to this generator's requests are handed on to the queries waiting for them.
        /// </summary>
        public void PackageRecieved(CubePackage package)
        {
            // Packages other than table data are ignored.
            var data = package as TableDataPackage;
            if (data == null)
                return;
            List<SpreadSheetQueries.SpreadSheetQuery> waiting;
            // The waiting queries are copied under the lock and processed outside it, so RunQuery
            // and CloseConnections on other threads are not held up while a table is processed.
            // Every unprocessed query with the matching request id gets the same table.
            lock (queries)
                waiting = queries.Where(q => !q.Processed && q.RequestID == data.RequestId).ToList();
            foreach (var query in waiting)
                query.ProcessPackage(data.DataTable);
        }

        private readonly List<SpreadSheetQueries.SpreadSheetQuery> queries = new List<SpreadSheetQueries.SpreadSheetQuery>();

        /// <summary>
        /// Sends a query; its answer comes back through PackageRecieved.
        /// </summary>
        protected void RunQuery(SpreadSheetQueries.SpreadSheetQuery query)
        {
            // The query is listed before its package is created, so an answer that arrives at once
            // already finds it waiting.
            lock (queries)
                queries.Add(query);
            query.CreatePackage();
        }

        public void CloseConnections()
        {
            // After this, answers that still arrive find no queries and are dropped, and the tab's
            // data changes no longer re-read the selection.
            if (tab != null)
                tab.Manager.DataChanged -= Manager_DataChanged;
            lock (queries)
                queries.Clear();
        }

        #endregion

        #region Scenario and prices

        internal void SetCustomScenario(InterpolatedMeasureField field)
        {
            customScenario = field;
        }

        internal InterpolatedMeasureField GetCustomScenario()
        {
            return customScenario;
        }

        /// <summary>
        /// Price of a year from 1970 on; years outside the strips read 0.
        /// </summary>
        public float GetOilPriceFromYear(ValuationToolScenarioType scenario, ValuationToolOilReferenceType reference, int year)
        {
            // The year becomes an offset from 1970, so 1970 reads index 0 and each later year
            // reads one more.
            return OilPriceData[scenario, reference, year - 1970];
        }

        public float GetGasMarketPriceFromYear(ValuationToolScenarioType scenario, ValuationToolGasMarketType market, int year)
        {
            return GasPriceData[scenario, market, year - 1970];
        }

        /// <summary>
        /// The web API's input: the assets by REID (or short name), the companies filtered on,
        /// the scenario and the blank assets the user added (negative ids).
        /// </summary>
        public UCubeEMInputViewModel GetUCubeEmInputViewModel(ValuationToolScenarioType scenario)
        {
            // Sets Scenario as a side effect, and ScenarioCaption then reports it.
            Scenario = scenario;
            // Assets with an id of 0 or more are sent by REID, falling back to the short name when
            // the REID is null. Negative ids go out as CustomAssets, with a null lifecycle when
            // AssetInfos holds none for them.
            var custom = Assets.Values.Where(a => a.Id < 0).ToList();
            // PriceForCustomScenario is set only for the Custom scenario with a custom field set,
            // as the interpolation factor in percent; for example, 0.42 becomes 42.
            return new UCubeEMInputViewModel
            {
                Assets = Assets.Values.Where(a => a.Id >= 0).Select(a => a.ReId ?? a.ShortName).ToList(),
                Companies = FilteredCompanies.Values.ToList(),
                Scenario = (int)scenario,
                PriceForCustomScenario = scenario == ValuationToolScenarioType.Custom && customScenario != null
                    ? (int?)Math.Round(customScenario.InterpolationFactor * 100) : null,
                CustomAssets = custom.Select(a => new CustomAssetInputViewModel
                {
                    Name = a.ShortName,
                    Country = a.CountryName,
                    TaxUnit = a.TaxUnitName,
                    LifecycleCategory = AssetInfos.ContainsKey(a.Id) ? AssetInfos[a.Id].LifeCycleCategory : null
                }).ToList()
            };
        }

        #endregion

        #region Run

        /// <summary>
        /// Queues the model on the web API, follows its progress, saves the workbook it returns
        /// under the user's documents and opens it.
        /// </summary>
        public async Task Create(UCubeEMInputViewModel viewModel, IProgress<CoreAPIQueue> progress, CancellationToken cancellationToken)
        {
            // Create resets the cancel flag at each start, and the job itself receives
            // cancellationToken and progress.
            cancelled = false;
            var credentials = new CoreApiClientCredentials(AuthServer.Instance.GetAuthToken());
            // Each run builds its own client with the current auth token, a ten-minute HTTP
            // timeout and the base URI from the application settings.
            var client = new WelleLiaCoreAPI(credentials, new HttpClient { Timeout = TimeSpan.FromMinutes(10) }, true)
            {
                BaseUri = new Uri(Properties.Settings.Default.CoreApiURL)
            };
            // The job is queued and followed through progress until its result stream is returned.
            // Only then are the status messages, the Finished event and the file opening reached.
            var result = await CoreApiClientAsyncJobWrapper<Stream>.StartAsyncJob(client,
                new UCubeEM(client).QueueMethodWithHttpMessagesAsync("1", viewModel, null, cancellationToken), progress,
                10, cancellationToken);

            SetStatus("Saving document...");
            var filename = saveResult(result);
            SetStatus("Finished!");
            FireFinished();
            Process.Start(filename);
        }

        private static string saveResult(Stream content)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Jallalin Energy", "ValuationTool");
            Directory.CreateDirectory(dir);
            // Names the file after the day, and a counting suffix is added while that name exists.
            // For example, with UCubeEM_<day>.xlsx and _1 already taken, the workbook becomes
            // UCubeEM_<day>_2.xlsx.
            var name = Path.Combine(dir, string.Format("UCubeEM_{0:yyyyMMdd}", DateTime.Now));
            var full = name;
            for (int i = 1; File.Exists(full + ".xlsx"); i++)
                full = name + "_" + i;
            // The returned stream is copied from its current position to its end into the new
            // file.
            using (var file = File.Create(full + ".xlsx"))
                content.CopyTo(file);
            return full + ".xlsx";
        }

        /// <summary>
        /// Builds the workbook from the template with what the queries brought in.
        /// </summary>
        protected abstract void DecompressTemplate();

        protected abstract void Write();

        protected abstract void WriteGlobalParameters(ExcelWorksheet sheet);

        protected abstract void WriteContentSheet(ExcelWorksheet sheet);

        public void Cancel()
        {
            // Only sets the flag that IsCancelled exposes. No event is raised here; FireCancelled
            // does that.
            cancelled = true;
        }

        protected void FireCancelled()
        {
            Cancelled?.Invoke(this, EventArgs.Empty);
        }

        protected void FireFinished()
        {
            Finished?.Invoke();
        }

        protected void SetStatus(string message)
        {
            StatusMessageUpdated?.Invoke(message);
        }

        protected void ShowErrorMessage(string message)
        {
            OnShowError?.Invoke(message);
        }

        #endregion

        #region Workbook helpers

        /// <summary>
        /// 1 → A, 26 → Z, 27 → AA, 105 → DA.
        /// </summary>
        public static string GetExcelColumnName(int column)
        {
            var name = string.Empty;
            while (column > 0)
            {
                // Works as bijective base 26 with no zero digit: subtracting 1 makes 26 give Z
                // instead of a carry. For 52, modulo 25 gives Z, then (52 - 25) / 26 = 1 gives A,
                // so the result is AZ. Zero or negative input gives an empty string.
                int modulo = (column - 1) % 26;
                name = (char)('A' + modulo) + name;
                column = (column - modulo) / 26;
            }
            return name;
        }

        protected static byte[] BytesFromFileInfo(FileInfo fileInfo)
        {
            return File.ReadAllBytes(fileInfo.FullName);
        }

        protected static void WriteTimestamp(ExcelWorksheet sheet, int row)
        {
            // Writes to column B of the given row, using the local time and the licensed user
            // name.
            sheet.SetValue(row, 2, "Generated " + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " by " + UserLicense.Instance.Username);
        }

        /// <summary>
        /// Writes span columns of the table from column offset on, one sheet row each from row
        /// sheetY, the table's rows going right from column sheetX; NaN leaves an empty cell.
        /// </summary>
        protected static void WriteTable(ExcelWorksheet sheet, DataTable dataTable, int offset, int span, int sheetX, int sheetY, Conversion conversion = null)
        {
            // A missing table writes nothing.
            if (dataTable == null)
                return;
            // Table columns become sheet rows and table rows become sheet columns. With offset 2,
            // span 3 and sheetY 5, columns 2, 3 and 4 land on rows 5, 6 and 7, or on fewer rows if
            // the table is narrower.
            for (int x = offset; x < offset + span && x < dataTable.Width; x++)
            {
                for (int y = 0; y < dataTable.Height; y++)
                {
                    float value = dataTable[x, y];
                    // NaN is written as null, so the cell stays empty. Any other value is
                    // multiplied by the conversion factor when one is given.
                    if (float.IsNaN(value))
                        sheet.SetValue(sheetY + x - offset, sheetX + y, null);
                    else
                        sheet.SetValue(sheetY + x - offset, sheetX + y, conversion != null ? value * conversion.Factor : value);
                }
            }
        }

        /// <summary>
        /// Saves the workbook (its own file name) and opens it.
        /// </summary>
        protected void SavePackage(ExcelPackage package)
        {
            package.Save();
            // The path is read before Dispose, because the package is not used after it is
            // disposed.
            var file = package.File.FullName;
            package.Dispose();
            // When the workbook cannot be opened, the error handler only tells the user where it
            // was saved.
            try
            {
                Process.Start(file);
            }
            catch (Exception)
            {
                ShowErrorMessage("The workbook was saved to " + file + ".");
            }
        }

        #endregion
    }
}
