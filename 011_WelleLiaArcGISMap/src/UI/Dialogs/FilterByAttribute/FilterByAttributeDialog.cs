/*
 * A Windows Forms dialog that builds an attribute filter (an SQL where clause) for a feature layer
 * and applies it. The user picks a field from the layer's popup attributes and fetches its
 * distinct values. These come from the feature table for custom layers and from the service's
 * query endpoint otherwise. Double-clicking fields and values appends text to the query box.
 * Distinct values are kept in a dictionary keyed by field name, and that dictionary is also stored
 * in the process-wide MemoryCache under a key built from the table name and base layer filter, so
 * a later dialog for the same layer reuses it. Verify and Ok check the combined where clause; Ok
 * then saves the user's filter and sets the layer's definition expression, and closing records
 * whether a custom filter exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.Caching;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Http;
using Esri.ArcGISRuntime.Mapping;
using Newtonsoft.Json.Linq;
using Polly;
using Polly.Retry;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Map;

namespace WelleLia.ArcGISMap.UI.Dialogs.FilterByAttribute
{
    public class FilterByAttributeDialog : Form
    {
        private readonly FeatureLayer _featureLayer;
        /// <summary>
        /// The default MemoryCache is shared by the whole process, so cached values outlive this
        /// dialog and are seen by other instances.
        /// </summary>
        private readonly ObjectCache _layerAttributeCache = MemoryCache.Default;
        private readonly bool _isCustomLayer;
        private readonly OperationalLayer _operationalLayer;
        private readonly string _srcUrl;
        /// <summary>
        /// Built once in the constructor from the table name and base where clause, so the same
        /// layer and filter map to the same entry.
        /// </summary>
        private readonly string _cacheKey;
        /// <summary>
        /// The expiry is fixed two hours after this dialog was constructed and is reused for every
        /// cache insert it makes.
        /// </summary>
        private readonly CacheItemPolicy _cacheExpiryPolicy = new CacheItemPolicy {AbsoluteExpiration = new DateTimeOffset(DateTime.Now.AddHours(2))};
        /// <summary>
        /// Field name to distinct values; InitializeCache may replace it with the cached dictionary
        /// object itself, so both then refer to one instance.
        /// </summary>
        private Dictionary<string, IList<AttributeListItem>> _uniqueValuesDict = new Dictionary<string, IList<AttributeListItem>>();
        /// <summary>
        /// Field type string in the service JSON that marks date fields; such values are shown as
        /// yyyy-MM-dd and inserted with a Date prefix.
        /// </summary>
        private const string EsriFieldDateType = "esriFieldTypeDate";
        private readonly string TableName;
        private readonly AsyncRetryPolicy _retryPolicy;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox groupBox2;
        private ListBox uniqueValuesListbox;
        private GroupBox groupBox1;
        private ListBox layerAttributeListbox;
        private GroupBox queryGroupBox;
        private TextBox queryTextbox;
        private Button getUniqueValuesBtn;
        private Button clearBtn;
        private Button verifyBtn;
        private Button okBtn;
        private Button cancelBtn;
        private Panel panel1;
        private TextBox uniqueValuesSearchBox;
        private Label label1;

        public FilterByAttributeDialog(Layer layer, OperationalLayer operationalLayer, bool isCustomLayer)
        {
            Name = "FilterByAttributeDialog";

            _featureLayer = layer as FeatureLayer;
            // Rejects any layer that is not a FeatureLayer with a feature table; TableName must be
            // set before GetCacheKey runs.
            TableName = _featureLayer?.FeatureTable?.TableName ?? throw new Exception("Layer type not supported");
            _isCustomLayer = isCustomLayer;
            _operationalLayer = operationalLayer;
            _srcUrl = _operationalLayer.LayerUrl;
            _cacheKey = GetCacheKey();
            InitializeComponent();
            InitializeCache();
            // Needs the controls, so it must follow InitializeComponent.
            LoadPrefilledData();
            getUniqueValuesBtn.Click += GetUniqueValuesBtn_Click;
            layerAttributeListbox.DoubleClick += ApplyLayerAttribute_DblClick;
            uniqueValuesListbox.DoubleClick += ApplyUniqueValue_DblClick;
            uniqueValuesSearchBox.TextChanged += UniqueValuesSearchBox_TextChanged;
            verifyBtn.Click += VerifyBtn_Click;
            cancelBtn.Click += CancelBtn_Click;
            okBtn.Click += OkBtn_Click;
            clearBtn.Click += ClearBtn_Click;
            FormClosing += FilterByAttributeDialog_FormClosing;

            // Retries a request that throws ArcGISWebException up to three times, waiting 1, 5 and
            // 10 seconds between attempts.
            _retryPolicy = Policy
                .Handle<ArcGISWebException>().WaitAndRetryAsync(new[]
                {
                    TimeSpan.FromSeconds(1),
                    TimeSpan.FromSeconds(5),
                    TimeSpan.FromSeconds(10)
                }
            );
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.uniqueValuesListbox = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.layerAttributeListbox = new System.Windows.Forms.ListBox();
            this.queryGroupBox = new System.Windows.Forms.GroupBox();
            this.queryTextbox = new System.Windows.Forms.TextBox();
            this.clearBtn = new System.Windows.Forms.Button();
            this.verifyBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.uniqueValuesSearchBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.getUniqueValuesBtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.queryGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.76923F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.23077F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 255F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.queryGroupBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.clearBtn, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.verifyBtn, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.cancelBtn, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.okBtn, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.getUniqueValuesBtn, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 89.82036F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.17964F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 46F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(640, 485);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // groupBox2
            //
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox2, 2);
            this.groupBox2.Controls.Add(this.uniqueValuesListbox);
            this.groupBox2.Location = new System.Drawing.Point(313, 10);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox2.Size = new System.Drawing.Size(281, 253);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Unique values";
            //
            // uniqueValuesListbox
            //
            this.uniqueValuesListbox.FormattingEnabled = true;
            this.uniqueValuesListbox.Location = new System.Drawing.Point(8, 21);
            this.uniqueValuesListbox.Name = "uniqueValuesListbox";
            this.uniqueValuesListbox.Size = new System.Drawing.Size(265, 225);
            this.uniqueValuesListbox.TabIndex = 0;
            //
            // groupBox1
            //
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
            this.groupBox1.Controls.Add(this.layerAttributeListbox);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(5);
            this.groupBox1.Size = new System.Drawing.Size(264, 253);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Layer attributes";
            //
            // layerAttributeListbox
            //
            this.layerAttributeListbox.FormattingEnabled = true;
            this.layerAttributeListbox.Location = new System.Drawing.Point(8, 21);
            this.layerAttributeListbox.Name = "layerAttributeListbox";
            this.layerAttributeListbox.Size = new System.Drawing.Size(277, 225);
            this.layerAttributeListbox.TabIndex = 0;
            //
            // queryGroupBox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.queryGroupBox, 5);
            this.queryGroupBox.Controls.Add(this.queryTextbox);
            this.queryGroupBox.Location = new System.Drawing.Point(10, 314);
            this.queryGroupBox.Margin = new System.Windows.Forms.Padding(10);
            this.queryGroupBox.Name = "queryGroupBox";
            this.queryGroupBox.Size = new System.Drawing.Size(595, 114);
            this.queryGroupBox.TabIndex = 2;
            this.queryGroupBox.TabStop = false;
            this.queryGroupBox.Text = "Applied filters";
            //
            // queryTextbox
            //
            this.queryTextbox.Location = new System.Drawing.Point(6, 19);
            this.queryTextbox.Multiline = true;
            this.queryTextbox.Name = "queryTextbox";
            this.queryTextbox.Size = new System.Drawing.Size(581, 91);
            this.queryTextbox.TabIndex = 0;
            //
            // clearBtn
            //
            this.clearBtn.Location = new System.Drawing.Point(10, 441);
            this.clearBtn.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(68, 23);
            this.clearBtn.TabIndex = 7;
            this.clearBtn.Text = "Clear";
            this.clearBtn.UseVisualStyleBackColor = true;
            //
            // verifyBtn
            //
            this.verifyBtn.Location = new System.Drawing.Point(90, 441);
            this.verifyBtn.Name = "verifyBtn";
            this.verifyBtn.Size = new System.Drawing.Size(75, 23);
            this.verifyBtn.TabIndex = 8;
            this.verifyBtn.Text = "Verify";
            this.verifyBtn.UseVisualStyleBackColor = true;
            //
            // cancelBtn
            //
            this.cancelBtn.Location = new System.Drawing.Point(386, 441);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            //
            // okBtn
            //
            this.okBtn.Location = new System.Drawing.Point(306, 441);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(74, 23);
            this.okBtn.TabIndex = 9;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.uniqueValuesSearchBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(386, 276);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 24);
            this.panel1.TabIndex = 11;
            //
            // uniqueValuesSearchBox
            //
            this.uniqueValuesSearchBox.Location = new System.Drawing.Point(55, 2);
            this.uniqueValuesSearchBox.Name = "uniqueValuesSearchBox";
            this.uniqueValuesSearchBox.Size = new System.Drawing.Size(142, 20);
            this.uniqueValuesSearchBox.TabIndex = 1;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Search:";
            //
            // getUniqueValuesBtn
            //
            this.tableLayoutPanel1.SetColumnSpan(this.getUniqueValuesBtn, 2);
            this.getUniqueValuesBtn.Location = new System.Drawing.Point(15, 276);
            this.getUniqueValuesBtn.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.getUniqueValuesBtn.Name = "getUniqueValuesBtn";
            this.getUniqueValuesBtn.Size = new System.Drawing.Size(101, 23);
            this.getUniqueValuesBtn.TabIndex = 5;
            this.getUniqueValuesBtn.Text = "Get unique values";
            this.getUniqueValuesBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.getUniqueValuesBtn.UseVisualStyleBackColor = true;
            //
            // FilterByAttributeDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 507);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterByAttributeDialog";
            this.ShowIcon = false;
            this.Text = "Filter by attribute(s)";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.queryGroupBox.ResumeLayout(false);
            this.queryGroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adopts the cached dictionary instead of copying it, so fields fetched later by this
        /// dialog are added to the same object.
        /// </summary>
        private void InitializeCache()
        {
            if (_layerAttributeCache.Contains(_cacheKey))
            {
                _uniqueValuesDict = (Dictionary<string, IList<AttributeListItem>>) _layerAttributeCache[_cacheKey];
            }
        }

        private void LoadPrefilledData()
        {
            // The box starts with the user's saved filter only; the base layer filter is never
            // shown or edited here.
            queryTextbox.Text = _operationalLayer.CustomLayerFilter ?? string.Empty;

            var attributeList = GetAttributeList();
            // With no attributes, the listbox stays unbound and fetching values is disabled.
            if (!attributeList.Any())
            {
                getUniqueValuesBtn.Enabled = false;
                return;
            }

            layerAttributeListbox.DisplayMember = "Text";
            layerAttributeListbox.ValueMember = "Value";

            layerAttributeListbox.DataSource = attributeList;
            if (attributeList.Any())
            {
                layerAttributeListbox.SetSelected(0, true);
                getUniqueValuesBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Non-custom layers list only visible popup attributes, custom layers list all of them.
        /// Each item displays "Alias (Name)" and carries the field name, so alias "Depth" on field
        /// DEPTH_M shows "Depth (DEPTH_M)". A null Popup yields an empty list.
        /// </summary>
        private List<AttributeListItem> GetAttributeList()
        {
            return (!_isCustomLayer
                ? _operationalLayer.Popup?.Attributes
                    .Where(attribute => attribute.IsVisible)
                    .Select(attribute => new AttributeListItem($"{attribute.FieldAlias} ({attribute.FieldName})", attribute.FieldName))
                    .OrderBy(attribute => attribute.Text)
                    .ToList()
                : _operationalLayer.Popup?.Attributes
                    .Select(attribute => new AttributeListItem($"{attribute.FieldAlias} ({attribute.FieldName})", attribute.FieldName))
                    .OrderBy(attribute => attribute.Text)
                    .ToList())
                 ?? Enumerable.Empty<AttributeListItem>().ToList();
        }

        private void ApplyLayerAttribute_DblClick(object sender, EventArgs e)
        {
            if (!(layerAttributeListbox.SelectedValue is string fieldName) || string.IsNullOrEmpty(fieldName))
            {
                return;
            }

            // Appends "FIELD = " so that a following value double-click completes the comparison.
            queryTextbox.Text += fieldName + " = ";
        }

        /// <summary>
        /// Single quotes are doubled to form an SQL literal, so O'Neil becomes 'O''Neil';
        /// date-typed values get the Date keyword before the quote.
        /// </summary>
        private void ApplyUniqueValue_DblClick(object sender, EventArgs e)
        {
            if (!(uniqueValuesListbox.SelectedItem is AttributeListItem attribute))
            {
                return;
            }

            if (attribute.FieldType == EsriFieldDateType)
            {
                queryTextbox.Text += "Date'" + attribute.Value.Replace("'", "''") + "' ";
            }
            else
            {
                queryTextbox.Text += "'" + attribute.Value.Replace("'", "''") + "' ";
            }
        }

        private async void GetUniqueValuesBtn_Click(object sender, EventArgs e)
        {
            uniqueValuesSearchBox.Clear();

            // The placeholder stays visible when no field is selected.
            uniqueValuesListbox.DataSource = new List<string> {"Fetching unique values..."};
            if (layerAttributeListbox.SelectedItem == null)
            {
                return;
            }

            var field = layerAttributeListbox.SelectedValue as string;
            // A field fetched earlier, by this dialog or a cached one, is served from the
            // dictionary without a new query.
            var items = field != null && _uniqueValuesDict.ContainsKey(field) ? _uniqueValuesDict[field] : await QueryUniqueValues(field);

            uniqueValuesListbox.DataSource = items;
            uniqueValuesListbox.DisplayMember = "Text";
            uniqueValuesListbox.ValueMember = "Value";
        }

        /// <summary>
        /// Filters the full stored list of the selected field with a case-insensitive substring
        /// match; an empty keyword matches every item. Does nothing until that field's values have
        /// been fetched.
        /// </summary>
        private void UniqueValuesSearchBox_TextChanged(object sender, EventArgs e)
        {
            var field = layerAttributeListbox.SelectedValue as string;
            if (string.IsNullOrEmpty(field) || !_uniqueValuesDict.ContainsKey(field))
            {
                return;
            }

            uniqueValuesListbox.ClearSelected();
            var keyword = uniqueValuesSearchBox.Text;
            var list = _uniqueValuesDict[field].Where(val => val.Text.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0).ToList();

            uniqueValuesListbox.DisplayMember = "Text";
            uniqueValuesListbox.ValueMember = "Value";
            uniqueValuesListbox.DataSource = list;
        }

        private void ClearBtn_Click(object sender, EventArgs e)
        {
            queryTextbox.Text = string.Empty;
        }

        private async void VerifyBtn_Click(object sender, EventArgs e)
        {
            var status = await ValidateWhereClauseString();
            // An empty query shows no message.
            if (status == WhereQueryStatus.Empty)
            {
                return;
            }

            if (status == WhereQueryStatus.Valid)
            {
                MessageBox.Show("The expression was successfully verified.");
            }
            else
            {
                MessageBox.Show("Invalid SQL expression.");
            }
        }

        /// <summary>
        /// An empty query clears the saved filter, and an invalid one keeps the dialog open with
        /// the layer unchanged. The definition expression always includes the base layer filter
        /// through GetFullQuery, and Close triggers FormClosing, which updates the custom-filter
        /// flag.
        /// </summary>
        private async void OkBtn_Click(object sender, EventArgs e)
        {
            switch (await ValidateWhereClauseString())
            {
                case WhereQueryStatus.Empty:
                    _operationalLayer.CustomLayerFilter = string.Empty;
                    break;
                case WhereQueryStatus.Valid:
                    _operationalLayer.CustomLayerFilter = queryTextbox.Text.Trim();
                    break;
                case WhereQueryStatus.Invalid:
                    MessageBox.Show("Invalid SQL expression.");
                    return;
            }

            _featureLayer.DefinitionExpression = GetFullQuery();
            Close();
        }

        private async Task<IList<AttributeListItem>> QueryUniqueValues(string field)
        {
            try
            {
                // Custom layers read the local feature table and leave the controls enabled.
                if (_isCustomLayer)
                {
                    return await GetUniqueValuesFromLocalDb(field);
                }

                DisableActions();
                var url = ResolveRequestURL(field);

                var document = JObject.Parse(await GetResponse(url));
                var tokens = document.FindTokens(field);

                // The field type is read from the first entry of the response's fields array.
                var fieldType = document.SelectToken("fields[0].type").Value<string>();

                var items = new List<AttributeListItem>();
                // Date values arrive as Unix epoch milliseconds; 86400000 becomes the day after
                // the epoch. They are listed newest first.
                if (fieldType == EsriFieldDateType)
                {
                    items = tokens
                        .Select(token => token.ToString())
                        .Where(val => !string.IsNullOrWhiteSpace(val))
                        .Select(val => DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(val)))
                        .OrderByDescending(val => val)
                        .Select(val => new AttributeListItem(val.ToString("yyyy-MM-dd"), val.ToString("yyyy-MM-dd"), fieldType))
                        .ToList();
                }
                else
                {
                    // Other values are sorted as strings, so "10" comes before "9".
                    items = tokens
                        .Select(token => token.ToString())
                        .Where(val => !string.IsNullOrWhiteSpace(val))
                        .OrderBy(val => val)
                        .Select(val => new AttributeListItem(val, val, fieldType))
                        .ToList();
                }

                _uniqueValuesDict.Add(field, items);
                // Add leaves an existing cache entry in place; when that entry already holds this
                // dictionary object, the new field still appears in it.
                _layerAttributeCache.Add(_cacheKey, _uniqueValuesDict, _cacheExpiryPolicy);

                EnableActions();
                return items;
            }
            catch (Exception e)
            {
                // The empty result is not stored, so the next click queries again.
                MessageBox.Show(this, e.Message, "Something wrong happened.");
                EnableActions();
                return Enumerable.Empty<AttributeListItem>().ToList();
            }
        }

        /// <summary>
        /// Requests distinct values of one field without geometry, as JSON, restricted by the base
        /// layer filter only. Only the where clause is URL-encoded. The line breaks and indentation
        /// inside the verbatim string are removed by GetSanitizedUrl before the request.
        /// </summary>
        private string ResolveRequestURL(string field)
        {
            return _srcUrl + @"
                    /query?where=" + HttpUtility.UrlEncode(GetWhereClause()) + @"&objectIds=&time=&geometry=&geometryType=esriGeometryEnvelope&inSR=
                    &spatialRel=esriSpatialRelIntersects&distance=&units=esriSRUnit_Foot&relationParam=&outFields=" + field.Trim() + @"
                    &returnGeometry=false&maxAllowableOffset=&geometryPrecision=&outSR=&having=&gdbVersion=&historicMoment=
                    &returnDistinctValues=true&returnIdsOnly=false&returnCountOnly=false&returnExtentOnly=false&orderByFields=
                    &groupByFieldsForStatistics=&outStatistics=&returnZ=false&returnM=false&multipatchOption=xyFootprint&resultOffset=
                    &resultRecordCount=&returnTrueCurves=false&returnExceededLimitFeatures=false&quantizationParameters=
                    &returnCentroid=false&sqlFormat=none&resultType=none&featureEncoding=esriDefault&f=pjson";
        }

        /// <summary>
        /// Reads every feature with 1=1, then keeps non-empty string values of the field,
        /// de-duplicated and sorted. Exceptions propagate to QueryUniqueValues' handler.
        /// </summary>
        private async Task<IList<AttributeListItem>> GetUniqueValuesFromLocalDb(string field)
        {
            if (_featureLayer.FeatureTable == null)
            {
                return Enumerable.Empty<AttributeListItem>().ToList();
            }

            var queryParameters = new QueryParameters
            {
                WhereClause = "1=1",
                ReturnGeometry = false
            };

            var items = (await _featureLayer.FeatureTable.QueryFeaturesAsync(queryParameters))
               .ToList()
               .Select(feature => feature.Attributes)
               .Where(attr => attr.ContainsKey(field) && attr[field] != null)
               .Select(attr => attr[field]?.ToString())
               .Where(val => !string.IsNullOrEmpty(val))
               .Distinct()
               .OrderBy(val => val)
               .Select(val => new AttributeListItem(val, val))
               .ToList();

            _uniqueValuesDict.Add(field, items);
            _layerAttributeCache.Add(_cacheKey, _uniqueValuesDict, _cacheExpiryPolicy);

            return items;
        }

        private async Task<WhereQueryStatus> ValidateWhereClauseString()
        {
            // A missing table counts as invalid even when the query box is empty.
            if (_featureLayer.FeatureTable == null)
            {
                return WhereQueryStatus.Invalid;
            }

            if (string.IsNullOrEmpty(queryTextbox.Text.Trim()))
            {
                return WhereQueryStatus.Empty;
            }

            if (_isCustomLayer)
            {
                try
                {
                    // Limiting the query to one feature keeps the check cheap; any exception
                    // thrown by the query counts as an invalid clause.
                    var queryParameters = new QueryParameters
                    {
                        WhereClause = GetFullQuery(),
                        ReturnGeometry = false,
                        ResultOffset = 1,
                        MaxFeatures = 1
                    };

                    await _featureLayer.FeatureTable.QueryFeaturesAsync(queryParameters);
                    return WhereQueryStatus.Valid;
                }
                catch (Exception)
                {
                    return WhereQueryStatus.Invalid;
                }
            }

            var fullWhereClause = HttpUtility.UrlEncode(GetFullQuery());
            var url = _srcUrl + @"/validateSQL?sql=" + fullWhereClause + @"&sqlType=where&f=pjson";
            try
            {
                var document = JObject.Parse(await GetResponse(url));
                var tokens = document.FindTokens("isValidSQL");
                // All returns true on an empty sequence, so a response without any isValidSQL
                // token counts as valid.
                return (tokens.All(x => x.Value<bool>()) ? WhereQueryStatus.Valid : WhereQueryStatus.Invalid);
            }
            catch (Exception)
            {
                return WhereQueryStatus.Invalid;
            }
        }

        /// <summary>
        /// With base filter "STATUS = 1" and query "NAME = 'A'" the result is "(STATUS = 1) AND
        /// (NAME = 'A')"; an empty query gives "(STATUS = 1)", and without a base filter the query
        /// is returned as is.
        /// </summary>
        private string GetFullQuery()
        {
            var query = queryTextbox.Text?.Trim() ?? string.Empty;
            if (string.IsNullOrEmpty(_operationalLayer.LayerFilter))
            {
                return query;
            }

            return query != string.Empty 
                ? $"({_operationalLayer.LayerFilter}) AND ({query})" 
                : $"({_operationalLayer.LayerFilter})";
        }

        private string GetWhereClause()
        {
            // "1=1" stands in as a match-all clause when the layer has no base filter.
            return !string.IsNullOrEmpty(_operationalLayer.LayerFilter) ? _operationalLayer.LayerFilter : "1=1";
        }

        private string GetCacheKey()
        {
            var key = TableName ?? throw new Exception("Invalid feature table");
            // The combined string's hash is formatted as uppercase hex to form the key.
            return $"{(key + "_" + GetWhereClause()).GetHashCode():X}";
        }

        /// <summary>
        /// Uses a new HttpClient whose ArcGIS handler sends the default Windows credentials. Only
        /// ArcGISWebException triggers the retry policy, and the body is read whatever the HTTP
        /// status.
        /// </summary>
        private async Task<string> GetResponse(string url)
        {
            var sanitizedUrl = GetSanitizedUrl(url);

            var httpClientHandler = new ArcGISHttpClientHandler { UseDefaultCredentials = true };
            var client = new HttpClient(httpClientHandler);
            return await (await _retryPolicy.ExecuteAsync(() => client.GetAsync(new Uri(sanitizedUrl)))).Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Strips all whitespace, including line breaks, anywhere in the URL; UrlEncode has already
        /// turned spaces in the where clause into '+'.
        /// </summary>
        private static string GetSanitizedUrl(string url)
        {
            return new string(Regex.Replace(url, @"\r\n?|\n", "")
                .ToCharArray()
                .Where(c => !char.IsWhiteSpace(c))
                .ToArray());
        }

        /// <summary>
        /// Locks field selection, fetching, Verify and Ok while a service request runs; the query
        /// box, Clear and Cancel stay usable.
        /// </summary>
        private void DisableActions()
        {
            layerAttributeListbox.Enabled = false;
            getUniqueValuesBtn.Enabled = false;
            layerAttributeListbox.Enabled = false;
            verifyBtn.Enabled = false;
            okBtn.Enabled = false;
        }

        private void EnableActions()
        {
            layerAttributeListbox.Enabled = true;
            getUniqueValuesBtn.Enabled = true;
            layerAttributeListbox.Enabled = true;
            verifyBtn.Enabled = true;
            okBtn.Enabled = true;
        }

        private void FilterByAttributeDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs however the dialog closes, so after Cancel the flag reflects the unchanged
            // saved filter.
            _operationalLayer.HasCustomDefinitionExpression = !(string.IsNullOrEmpty(_operationalLayer.CustomLayerFilter));
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Leaves the saved filter and the definition expression untouched.
            Close();
        }   
    }
}
