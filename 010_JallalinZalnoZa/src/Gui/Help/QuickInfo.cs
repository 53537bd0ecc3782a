/*
 * Shows a borderless, fading callout window beside a field of the tool panel, with the field name,
 * a description and coloured lines listing calculation warnings and compatible or incompatible
 * value fields. The constructors fill the header and the problem and compatibility lists and
 * decide whether a Field, Folder, Item or Filter view applies. The show timer first shows the
 * window after one second and then raises its opacity. Becoming visible loads the description,
 * either from the tool panel's quickInfoTable cache or on a worker thread that asks over HTTP or
 * sends a RequestBackupInfoPackage whose reply arrives in Connection_OnReceive. CloseQuickHelp
 * starts the fade-out, which closes the form once it is fully transparent.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using WelleLia.CubeBrowser.Package;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Package;
using Jallalin.ZalnoZa.Gui.ToolPanelElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Help
{
    class QuickInfo : Form
    {
        #region public and private properties

        /// <summary>
        /// Each constructor sets this to the newest instance, and CloseQuickHelp clears it to null.
        /// </summary>
        public static QuickInfo ActiveQuickInfo { get; set; }
        private string header = "";
        private string description = "";
        /// <summary>
        /// Drawn in red below the description; every entry starts with " - ".
        /// </summary>
        private List<string> problems = new List<string>();
        /// <summary>
        /// Drawn in green above the problems.
        /// </summary>
        private List<string> compatibleValueItems = new List<string>();
        /// <summary>
        /// String form of field.Id. Replies are matched against it and the request parameters are
        /// built from it; it stays empty for a Filter view whose filter is on.
        /// </summary>
        internal string fieldId = "";
        /// <summary>
        /// Shared by all instances: once true, every later fetch sends a RequestBackupInfoPackage
        /// instead of making an HTTP request. It is set after any WebException.
        /// </summary>
        public static bool UseBackup { get; set; }

        Point pointAt = new Point(0, 0);
        /// <summary>
        /// Setting this moves the window and rebuilds its shape at once, but calculateBorder does
        /// nothing when no Form was found as Owner.
        /// </summary>
        public System.Drawing.Point PointAt
        {
            set
            {
                pointAt = value;
                calculateBorder();
            }
            get
            {
                return pointAt;
            }
        }

        /// <summary>
        /// The arrow tip in client coordinates, recomputed on each calculateBorder.
        /// </summary>
        private Point pointAtLocal = new Point(0, 0);

        /// <summary>
        /// Callout outline, used both for painting and as the window Region; it stays empty until
        /// calculateBorder runs.
        /// </summary>
        private GraphicsPath border = new GraphicsPath();

        private System.Windows.Forms.Timer quickHelpShowTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer quickHelpHideTimer = new System.Windows.Forms.Timer();

        private Brush backgroundBrush = new SolidBrush(Color.FromArgb(255, 255, 250));
        private Brush headerBrush = new SolidBrush(Color.FromArgb(120, 120, 120));
        private Brush descriptionBrush = new SolidBrush(Color.FromArgb(120, 120, 120));
        private Brush problemBrush = new SolidBrush(Color.FromArgb(230, 80, 50));
        private Brush compatibleBrush = new SolidBrush(Color.FromArgb(21, 98, 35));
        private Pen borderPen = new Pen(Color.FromArgb(128, 128, 128), 1.0f);


        /// <summary>
        /// Walks from ownerControl up to its topmost parent and makes that the Owner when it is a
        /// Form, so the popup follows that window and is positioned against its bounds.
        /// </summary>
        private QuickInfo(Control ownerControl)
        {
            toolPanel = ToolPanel.Instance;
            ActiveQuickInfo = this;

            Control parentScan = null;
            // Empty loop body: only the parent walk matters. A null ownerControl would throw here.
            for (parentScan = ownerControl; parentScan.Parent != null; parentScan = parentScan.Parent) ;

            if (parentScan is Form)
            {
                this.Owner = (Form)parentScan;
            }

            AutoSize = false;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            AllowTransparency = true;
            StartPosition = FormStartPosition.Manual;

            // Starts fully transparent so the show timer can fade it in.
            Opacity = 0;

            Disposed += QuickInfo_Disposed;

            Width = 350;

            // Starting size; OnPaint only ever grows Height when the text needs more room.
            Height = 80;

            //Set up the quick help appearance timer.
            quickHelpShowTimer.Interval = 1000;
            // The first tick after 1000 ms shows the form; later ticks at 50 ms add 0.1 opacity
            // each, so the fade-in takes about ten ticks.
            quickHelpShowTimer.Tick += new EventHandler(quickHelpTimer_Tick);
            //Set up the quick help dissapearance timer.
            quickHelpHideTimer.Interval = 50;
            // Ten ticks of 0.1 at 50 ms give about half a second of fade-out.
            quickHelpHideTimer.Tick += new EventHandler(quickHelpHideTimer_Tick);
            //And start the quick help timer.
            quickHelpShowTimer.Start();

            // Removed again only in CloseQuickHelp.
            ClientConnection.Connection.PackageReceived += Connection_OnReceive;

        }

        /// <summary>
        /// Handles the backup replies. A reply for another fieldId is ignored, and an empty
        /// description with no problems closes the popup, since nothing would be left to show.
        /// </summary>
        private void Connection_OnReceive(CubePackage package)
        {
            if (package is BackupInfoPackage)
            {
                BackupInfoPackage pack = (BackupInfoPackage)package;
                if (pack.FieldID == this.fieldId)
                {
                    description = pack.Description;
                    if (description == "" && problems.Count == 0)
                    {
                        CloseQuickHelp();
                    }
                    this.Invalidate();
                }
            }

        }

        /// <summary>
        /// Set to SplitField for a filter on a SplitItem, or by the FieldType constructor.
        /// </summary>
        public FieldType type;

        private QuickInfoType infoType = QuickInfoType.Field;

        /// <summary>
        /// The view checks below are separate ifs, so a case switched to another view falls into
        /// the later branch: a Filter view whose filter is off becomes Field, and a Hierarchy under
        /// Field becomes Folder.
        /// </summary>
        public QuickInfo(CubeField field, Control ownerControl, QuickInfoType type) : this(ownerControl)
        {
            this.field = field;
            header = field.Name;
            infoType = type;

            if (infoType == QuickInfoType.Filter && field is SplitItem)
            {
                SplitItem item = (SplitItem)field;
                this.type = FieldType.SplitField;

                // Off shows the plain field view, Valid lists the members and any other status
                // shows the invalid text.
                if (item.FilterStatus == FilterStatus.Off)
                {
                    infoType = QuickInfoType.Field;
                }
                else if (item.FilterStatus == FilterStatus.Valid)
                {
                    List<MemberField> filterItems = item.IncludedMembers;
                    if (item.Sorting.ValueFilterType == ValueFilterType.Top)
                    {
                        description = "Top " + item.Sorting.Count.ToString() + " filter on. ";
                    }

                    description += "Selected filters (" + filterItems.Count.ToString() + "):\n";
                    // Lists at most six members; with 9 members the text is "Selected filters
                    // (9):", then the first six captions, then "...".
                    for (int i = 0; i < 6 && i < filterItems.Count; i++)
                    {
                        description += filterItems[i].Caption + "\n";
                    }
                    if (filterItems.Count > 6)
                    {
                        description += "...";
                    }
                }
                else
                {
                    description = "Invalid filter\n\nAtleast one item must be selected.";
                }
            }

            if (infoType == QuickInfoType.Field)
            {
                if (field is Hierarchy)
                {
                    infoType = QuickInfoType.Folder;
                }
                else
                {
                    if (field is MeasureField)
                    {
                        // Get the "real" measure field for DummyUnitsMeasureField.
                        if (field is DummyUnitsMeasureField)
                        {
                            // Reassigns only the parameter; this.field keeps the dummy, so fieldId
                            // comes from the real measure field while the cache in
                            // OnVisibleChanged and getOnlineContent is keyed by the dummy's Id.
                            field = ((DummyUnitsMeasureField)field).UnitsGroup_BigParent.DefaultUnits.MeasureField;
                        }

                        MeasureField measureField = (MeasureField)field;
                        // Each calculation or normalization mode other than the listed ones adds
                        // no line.
                        switch (measureField.Calculations.CalculationType)
                        {
                            case MeasureFieldCalculationType.Cumulative:
                                problems.Add(" - The item is showing cumulative values.");
                                break;
                            case MeasureFieldCalculationType.Difference:
                                problems.Add(" - The item is showing difference values.");
                                break;
                            case MeasureFieldCalculationType.DifferencePercent:
                                problems.Add(" - The item is showing difference percent values.");
                                break;
                        }
                        switch (measureField.Calculations.NormalChartType)
                        {
                            case MeasureFieldNormalizeType.OnMax:
                                problems.Add(" - The item is showing Normalized values on max value.");
                                break;
                            case MeasureFieldNormalizeType.OnPoint:
                                problems.Add(" - The item is showing Normalized values for one point.");
                                break;
                            case MeasureFieldNormalizeType.OnSum:
                                problems.Add(" - The item is showing Normalized values on sum.");
                                break;
                        }
                        if (measureField.Calculations.UseSlidingAverage)
                        {
                            problems.Add(" - The item is showing average values.");
                        }
                        // Added after the calculation checks, so it appears last among the measure
                        // warnings.
                        if (field is EpvMeasureField)
                        {
                            // EPV fields require "year" to be in rows or columns.
                            if (!((EpvMeasureField)field).YearPresent)
                            {
                                problems.Add(" - This item requires Year to be in Rows or Columns");
                            }
                        }
                    }
                    // Checks every value field of the active tab's data manager; each goes to the
                    // problems if it is not related to this field and to the compatible list if it
                    // is. The foreach casts each entry to MeasureField.
                    if (field is SplitItem)
                    {
                        var valueFields = TabPanel.MainInstance.ActiveTab.Session.DataManager.Datas;
                        foreach (MeasureField valueField in valueFields)
                        {
                            if (!valueField.IsFieldRelated(field))
                            {
                                problems.Add(" - Not compatible with " + valueField.Caption);
                            }
                            else
                            {
                                compatibleValueItems.Add(" - Compatible with " + valueField.Caption);
                            }
                        }
                    }

                    fieldId = field.Id + "";
                    // Defers the description load until the form becomes visible.
                    fetchOnlineContent = true;
                }
            }
            if (infoType == QuickInfoType.Folder)
            {
                fieldId = field.Id + "";
                fetchOnlineContent = true;
            }
            //Show information for an item
            if (infoType == QuickInfoType.Item)
            {
                fieldId = field.Id + "";
                fetchOnlineContent = true;
            }
        }

        /// <summary>
        /// True while the description still has to be loaded on first show; it is cleared only when
        /// a fetch thread is started.
        /// </summary>
        private bool fetchOnlineContent = false;

        private CubeField field;

        private ToolPanel toolPanel;

        /// <summary>
        /// Runs the Field view and then overrides type with the given value.
        /// </summary>
        public QuickInfo(CubeField field, Control ownerControl, FieldType fieldType) : this(field, ownerControl, QuickInfoType.Field)
        {
            this.type = fieldType;
        }

        #region Event Handling
        /// <summary>
        /// Lets the timers stop themselves when a tick arrives after disposal.
        /// </summary>
        private void QuickInfo_Disposed(object sender, EventArgs e)
        {
            this.disposed = true;
        }

        private bool disposed = false;

        private void quickHelpTimer_Tick(object sender, EventArgs e)
        {
            if (disposed)
            {
                quickHelpShowTimer.Stop();
                return;
            }
            if (!this.Visible)
            {
                // Shows without activation, then speeds the timer up from 1000 to 50 ms for the
                // fade.
                base.Show();
                quickHelpShowTimer.Interval = 50;                
            }
            else
            {
                Opacity += 0.1;
                if (Opacity >= 1)
                {
                    Opacity = 1.0;
                    quickHelpShowTimer.Stop();
                }
            }
        }

        /// <summary>
        /// A cache hit copies the description but leaves fetchOnlineContent true, so a later show
        /// reads the cache again. A miss clears the flag first, so only one fetch thread is ever
        /// started.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {            
            base.OnVisibleChanged(e);
            if (Visible && this.fetchOnlineContent)
            {
                if (toolPanel.quickInfoTable.ContainsKey(field.Id))
                {
                    description = toolPanel.quickInfoTable[field.Id];
                }
                else
                {
                    this.fetchOnlineContent = false;
                    Thread fetchHelp = new Thread(new ThreadStart(getOnlineContent));
                    fetchHelp.Start();
                }
            }
        }

        private void quickHelpHideTimer_Tick(object sender, EventArgs e)
        {
            if (disposed)
            {
                quickHelpHideTimer.Stop();
                return;
            }
            Opacity -= 0.1;
            if (Opacity <= 0)
            {
                Opacity = 0.0;
                quickHelpHideTimer.Stop();
                // Close is reached only after the full fade-out.
                this.Close();
            }
        }

        #endregion

        /// <summary>
        /// Puts the window's right edge on pointAt, 30 px above it, and lifts it so its bottom
        /// stays 10 px above the owner's bottom. It then builds a rounded rectangle with an arrow
        /// pointing right to the tip.
        /// </summary>
        private void calculateBorder()
        {
            if (this.Owner == null)
            {
                return;
            }

            Location = new Point(pointAt.X - this.Width, pointAt.Y - 30);  //below control
            //Check the position of the bottom of this relative to the bottom of the owner.
            if (Bottom + 10 > Owner.Bottom)
            {
                // For example, Bottom 610 and Owner.Bottom 600 give Top -= 20, so Bottom becomes
                // 590.
                Top -= Bottom + 10 - Owner.Bottom;
            }

            pointAtLocal = this.PointToClient(pointAt);

            //Calculate boundaries.
            float top = 0;
            float left = 0;
            // Keeps a 15 px strip on the right free for the arrow.
            float width = Width - 15;
            float height = Height - 1;
            float cornerRadius = 10;

            //Bound point..
            float pointY = Math.Min(top + height - cornerRadius - 20 - 2, Math.Max(top + cornerRadius + 2, pointAtLocal.Y - 10));

            // Segments are added clockwise from the top-left corner, so together they form one
            // closed outline that includes the arrow.
            border = new GraphicsPath();

            border.AddArc(left, top, cornerRadius * 2, cornerRadius * 2, 180, 90);// =_
            border.AddLine(left + cornerRadius, top, left + width - cornerRadius, top);

            border.AddArc(left + width - cornerRadius * 2, top, cornerRadius * 2, cornerRadius * 2, 270, 90);// _=
            border.AddLine(left + width, top + cornerRadius, left + width, pointY);

            border.AddLine(left + width, pointY, pointAtLocal.X, pointAtLocal.Y);
            border.AddLine(pointAtLocal.X, pointAtLocal.Y, left + width, pointY + 20);

            border.AddLine(left + width, pointY + 20, left + width, top + height - cornerRadius);

            border.AddArc(left + width - cornerRadius * 2, top + height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90); // "_
            border.AddLine(left + width - cornerRadius, top + height, left + cornerRadius, top + height);

            border.AddArc(left, top + height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90); // _"
            border.AddLine(left, top + height - cornerRadius, left, top + cornerRadius);

            //Dirty trick, i know..
            GraphicsPath outerPen = (GraphicsPath)border.Clone();
            // The widened copy covers the outer half of the 1 px stroke, so the union keeps the
            // Region from clipping the drawn border.
            outerPen.Widen(borderPen);

            Region reg = new Region(border);
            Region clean = new Region(outerPen);
            reg.Union(clean);
           
            Region = reg;
            
            Invalidate();
        }

        /// <summary>
        /// Runs on a worker thread. The query key depends on infoType, and any other type throws
        /// into the general catch and closes. With UseBackup set, only a package is sent and the
        /// reply comes through Connection_OnReceive; otherwise the body of the HTTP response, with
        /// a 10 s timeout, becomes the description and is cached under field.Id.
        /// </summary>
        private void getOnlineContent()
        {
            try
            {
                description = "Loading help..";

                String params_string = "?";

                if (infoType == QuickInfoType.Field)
                {
                    params_string += "FieldID=" + this.fieldId;
                }
                else if (infoType == QuickInfoType.Folder)
                {
                    params_string += "FolderID=" + this.fieldId;
                }
                else if (infoType == QuickInfoType.Item)
                {
                    params_string += "ItemID=" + this.fieldId;
                }
                else
                {
                    throw new Exception("Unknown");
                }
                
                if (UseBackup)
                {
                    ClientConnection.Connection.Send(new RequestBackupInfoPackage(this.fieldId, this.infoType));
                }
                else
                {
                    String url = "https://core.helpcenter.example/api/v1/HelpCenter/QuickHelp" + params_string;

                    HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
                    http.Timeout = 10000;

                    HttpWebResponse response = (HttpWebResponse)http.GetResponse();
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    description = reader.ReadToEnd();

                    toolPanel.quickInfoTable.Add(this.field.Id, description);

                    if (description == "" && problems.Count == 0)
                    {
                        CloseQuickHelp();
                    }

                    this.Invalidate();
                }
            }
            catch (WebException)
            {
                // try again once.
                UseBackup = true;
                ClientConnection.Connection.Send(new RequestBackupInfoPackage(this.fieldId, this.infoType));
            }
            catch (Exception)
            {
                CloseQuickHelp();
            }

        }

        /// <summary>
        /// Called from the worker thread too, so it posts itself to the UI thread when needed. It
        /// stops the fade-in, starts the fade-out and unhooks from the connection.
        /// </summary>
        public void CloseQuickHelp()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(CloseQuickHelp));
            }
            else
            {
                quickHelpShowTimer.Stop();
                quickHelpHideTimer.Start();

                ActiveQuickInfo = null;
                ClientConnection.Connection.PackageReceived -= new ReceiveHandler(Connection_OnReceive);
            }
        }

        /// <summary>
        /// Losing focus starts the fade-out.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            CloseQuickHelp();
        }

        /// <summary>
        /// Showing the popup does not take focus from the control under the mouse.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                return true;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Fixes flickering when resizing desktop.
            e.Graphics.Clear(TransparencyKey);
        }


        /// <summary>
        /// Measures the description in a 300 px wide box, starting from a 500 px high limit, then
        /// adds 20 px per problem and per compatible line. If that total plus 50 exceeds Height,
        /// the window grows and the border is rebuilt. For example, 40 px of text with 2 problems
        /// and 1 compatible line gives 100, and 150 &gt; 80 sets Height to 155.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int itemHeight = 20;
            int itemHeightCompatible = 20;

            // Draw the border.
            e.Graphics.FillPath(backgroundBrush, border);
            e.Graphics.DrawPath(borderPen, border);

            // Measure text sizes.
            Rectangle descriptionRect = new Rectangle(12, 30, 300, 500);
            SizeF size = e.Graphics.MeasureString(description, new Font("Arial", 8), descriptionRect.Size);
            descriptionRect = new Rectangle(descriptionRect.X, descriptionRect.Y, descriptionRect.Width, (int)size.Height);
            size = new SizeF(size.Width, size.Height + problems.Count * itemHeight + compatibleValueItems.Count * itemHeightCompatible);
            if ((size.Height + 50) > Height)
            {
                Height = (int)(size.Height + 50) + 5;
                calculateBorder();
            }

            // Draw the text.
            e.Graphics.DrawString(header, new Font("Arial", 12, FontStyle.Bold), headerBrush, 10, 10);
            e.Graphics.DrawString(description, new Font("Arial", 8), descriptionBrush, descriptionRect);

            float nextPosition = descriptionRect.Bottom + 5;

            // Compatible lines are drawn only when there is at least one problem.
            if (problems.Count > 0)
            {
                foreach (string problem in compatibleValueItems)
                {
                    e.Graphics.DrawString(problem, new Font("Arial", 8), compatibleBrush, 12, nextPosition);
                    nextPosition += itemHeightCompatible;
                }
            }

            foreach (string problem in problems)
            {
                e.Graphics.DrawString(problem, new Font("Arial", 8), problemBrush, 12, nextPosition);
                nextPosition += itemHeight;
            }

            // The footer starts 15 px above the bottom and is centred over the body, without the
            // arrow strip.
            Rectangle onlineHelpRect = new Rectangle(0, Height - 15, Width - 15, 20);
            StringFormat textalignment = new StringFormat();
            textalignment.Alignment = StringAlignment.Center;
            e.Graphics.DrawString("Press F1 for detailed help online.", new Font("Arial", 8), descriptionBrush, onlineHelpRect, textalignment);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QuickInfo
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QuickInfo";
            this.ResumeLayout(false);

        }
    }
}
#endregion
