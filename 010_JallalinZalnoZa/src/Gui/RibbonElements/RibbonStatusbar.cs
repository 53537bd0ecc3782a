/*
 * A status strip that hides itself when the data manager is idle, validation is valid, the
 * connection is logged in and the data view is complete. Otherwise it shows a coloured message
 * with a warning icon and a progress bar. The setters for loading state, progress, data view state
 * and validation state, and every connection status change, all lead into setLookAndFeel. That
 * method picks the text and colours, shows the panel, remeasures and invalidates. Drawing goes
 * through an off-screen bitmap that is rebuilt after a resize. The height switches between 25 and
 * 35 pixels depending on how tall the wrapped text measures.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using Jallalin.ZalnoZa.DataView;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal class RibbonStatusbar : Panel
    {
        #region Instance Fields

        /// <summary>
        /// Off-screen image drawn in OnPaint and copied again in OnPaintBackground. It is set to
        /// null when the strip hides.
        /// </summary>
        private Bitmap buffer;
        /// <summary>
        /// Cleared on resize, so the next paint allocates a bitmap of the new size.
        /// </summary>
        private bool bufferValid;
        private DataManagerStatus loadingState;
        private ValidationState validationState;
        private DataViewStates dataViewState;
        /// <summary>
        /// NaN means no progress is known. While loading, the bar then shows 0 and the text is left
        /// as validation set it, because NaN &gt;= 0 is false.
        /// </summary>
        private float progress = float.NaN;
        private RectangleF stringRectangle;
        /// <summary>
        /// Chosen by setLookAndFeel together with the text and colours.
        /// </summary>
        private Pen currentBorder;
        private readonly Color backColorUpdateNeeded = Color.FromArgb(255, 255, 225);
        private readonly Color backColorInvalid = Color.FromArgb(255, 235, 225);
        private readonly Color backColorLoading = Color.FromArgb(225, 255, 225);
        private readonly Pen borderUpdateNeeded = new Pen(Color.FromArgb(230, 210, 75), 1);
        private readonly Pen borderInvalid = new Pen(Color.FromArgb(240, 185, 130), 1);
        private readonly Pen borderLoading = new Pen(Color.FromArgb(125, 165, 115), 1);
        private readonly Color foreGroundUpdateNeeded = Color.FromArgb(205, 155, 50);
        private readonly Color foreGroundInvalid = Color.FromArgb(215, 105, 55);
        private readonly Color foreGroundLoading = Color.FromArgb(125, 165, 115);
        private string informationText = string.Empty;
        private readonly StringFormat sf = new StringFormat();
        private readonly ReProgressBar progressBar;
        /// <summary>
        /// Its Left, Right, Top and Bottom sides place the progress bar and the text rectangle.
        /// </summary>
        private readonly ElementPadding panelPadding = new ElementPadding(2, 5);

        #endregion

        #region Construction

        internal RibbonStatusbar()
        {
            // Text is left aligned, vertically centred, and laid out only in whole lines that fit
            // its rectangle.
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.LineLimit;

            progressBar = new ReProgressBar();
            progressBar.RepeatMiddle = 7;
            // This first position uses the width at construction. OnSizeChanged moves the bar on
            // every later resize.
            progressBar.Location = new Point(Width - progressBar.Width - 3, 5);

            SuspendLayout();
            Controls.Add(progressBar);
            ResumeLayout();

            // Setting Height raises OnSizeChanged, which remeasures the text and may set Height
            // again to 25 or 35.
            Height = 35;
            SetBackColor();
            // The handler stays attached for the panel's lifetime and runs setLookAndFeel through
            // BeginInvoke.
            ClientConnection.Connection.OnStatusChanged += Connection_OnStatusChanged;
        }

        private void SetBackColor()
        {
            BackColor = backColorUpdateNeeded;
        }

        /// <summary>
        /// Posts setLookAndFeel to the control's thread only once a window handle exists. Earlier
        /// status changes are dropped, and any exception from posting is swallowed.
        /// </summary>
        private void Connection_OnStatusChanged()
        {
            try
            {
                if (IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(setLookAndFeel));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The connection status is checked first, then validation state, then loading state. Later
        /// steps can override the text and colours set by earlier ones.
        /// </summary>
        private void setLookAndFeel()
        {
            // All four conditions must hold to hide the strip. The buffer is dropped, so a fresh
            // bitmap is made when the strip shows again.
            if (loadingState == DataManagerStatus.Idle && validationState == ValidationState.Valid
                && ClientConnection.Connection.Status == ConnectionStatus.LoggedIn && dataViewState == DataViewStates.Complete)
            {
                Visible = false;
                buffer = null;
                return;
            }

            // A lost connection overrides every other state. Validation and loading are not
            // consulted on this path.
            if (ClientConnection.Connection.Status != ConnectionStatus.LoggedIn)
            {
                informationText = "Connection lost. Trying to reconnect... If issue persists, please restart Cube Browser.";
                BackColor = Color.Pink;
                ForeColor = Color.Black;
                currentBorder = new Pen(Color.Red);
            }
            else
            {
                // Validation sets the base message and colours, and the loading switch below may
                // replace the text and sometimes the colours. For example, Invalid validation with
                // ServerFailed loading ends with the timeout text on pink.
                switch (validationState)
                {
                    case ValidationState.Valid:
                        informationText = "Sending request to the cube.";
                        BackColor = backColorLoading;
                        ForeColor = foreGroundLoading;
                        currentBorder = borderLoading;
                        break;
                    case ValidationState.UpdateNeeded:
                        informationText = "The data you see is not reflecting your selection. Press the 'Update' button to synchronize the data.";
                        BackColor = backColorUpdateNeeded;
                        ForeColor = foreGroundUpdateNeeded;
                        currentBorder = borderUpdateNeeded;
                        break;
                    case ValidationState.Invalid:
                        informationText = "The data set you have chosen is not valid. Add a value field and make sure filters are valid.";
                        BackColor = backColorInvalid;
                        ForeColor = foreGroundInvalid;
                        currentBorder = borderInvalid;
                        break;
                    case ValidationState.DifferentProcessedVersion:
                        informationText = "NB: THE DATABASE HAS BEEN UPDATED. PLEASE RESTART CUBE BROWSER, AS DATA MAY NOT DISPLAY CORRECTLY.";
                        BackColor = backColorInvalid;
                        ForeColor = foreGroundInvalid;
                        currentBorder = borderInvalid;
                        break;
                }

                switch (loadingState)
                {
                    case DataManagerStatus.Idle:
                        if (dataViewState == DataViewStates.Painting)
                        {
                            // Painting overwrites the progress field with 99, so the Progress
                            // getter returns 99 until it is set again.
                            progress = 99;
                            informationText = "Drawing... (" + ((int)progress) + "%)";
                            break;
                        }
                        if (dataViewState == DataViewStates.LoadedNoData)
                        {
                            informationText = "Query returned no data";
                            BackColor = backColorUpdateNeeded;
                            ForeColor = foreGroundUpdateNeeded;
                            currentBorder = borderUpdateNeeded;
                            progressBar.Stop();
                            break;
                        }

                        if (dataViewState == DataViewStates.NoConnectionToMapServer)
                        {
                            informationText = "ArcGIS Online Portal is unavailable";
                            BackColor = backColorInvalid;
                            ForeColor = foreGroundInvalid;
                            currentBorder = borderInvalid;
                            progressBar.Stop();
                            break;
                        }

                        if (dataViewState == DataViewStates.ConnectingToMapServer)
                        {
                            informationText = "Connecting to ArcGIS Online Portal...";
                            break;
                        }

                        // Any other idle data view state keeps the validation text and only stops
                        // the bar. The Painting and ConnectingToMapServer cases leave the bar
                        // running.
                        progressBar.Stop();
                        break;
                    case DataManagerStatus.Loading:
                        progressBar.Start();
                        // Example: progress 85.5 shows 85 on the bar, and the text reads
                        // "Processing cube data (85.5 %)" because 85.5 is 80 or more.
                        progressBar.Value = !float.IsNaN(progress) ? (int)progress : 0;
                        if (progress >= 0)
                        {
                            informationText = progress < 80 ? String.Format("Receiving data from cube ({0} %)", progress) : String.Format("Processing cube data ({0} %)", progress);
                        }
                        else if (dataViewState == DataViewStates.ConnectingToMapServer)
                        {
                            informationText = "Connecting to ArcGIS Online Portal...";
                        }
                        break;
                    case DataManagerStatus.ServerFailed:
                        informationText = "Query Timeout - The server failed to process your request. Try to simplify your query, e.g. select a geography or remove asset details.";
                        BackColor = Color.Pink;
                        ForeColor = Color.Black;
                        currentBorder = new Pen(Color.Red);
                        progressBar.Stop();
                        break;
                }
            }

            // Every path that does not hide the strip shows the panel, refits the text rectangle
            // and height, and schedules a repaint.
            Visible = true;
            measureStringRectangle();
            measureTextInformation();
            Invalidate();
        }

        #endregion

        #region Properties

        /// <summary>
        /// LoadingState and Progress recompute the look on every set, even when the value is
        /// unchanged. DataViewState and ValidationState recompute only when the value changes.
        /// </summary>
        internal DataManagerStatus LoadingState
        {
            get { return loadingState; }
            set
            {
                loadingState = value;
                setLookAndFeel();
            }
        }

        public float Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                setLookAndFeel();
            }
        }

        internal DataViewStates DataViewState
        {
            get { return dataViewState; }
            set
            {
                if (dataViewState != value)
                {
                    dataViewState = value;
                    setLookAndFeel();
                }
            }
        }

        internal ValidationState ValidationState
        {
            get { return validationState; }
            set
            {
                if (validationState != value)
                {
                    validationState = value;
                    setLookAndFeel();
                }
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Draws the last buffer as the background. If the panel has grown beyond the buffer, the
        /// whole area is first cleared to BackColor so the uncovered part is filled.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (buffer != null)
            {
                if (Width > buffer.Width || Height > buffer.Height)
                {
                    e.Graphics.Clear(BackColor);
                }
                e.Graphics.DrawImageUnscaled(buffer, 0, 0);
            }
            else
            {
                e.Graphics.Clear(BackColor);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A bitmap sized to the panel is made when none exists or after a resize. A panel with
            // zero width or height is not painted at all.
            if (buffer == null || !bufferValid)
            {
                if (Width <= 0 || Height <= 0)
                {
                    return;
                }
                buffer = new Bitmap(Width, Height);
                bufferValid = true;
            }

            Graphics g = Graphics.FromImage(buffer);
            // Only the clip rectangle is refilled with the background. The border, icon and text
            // are then drawn over the buffer before it is copied to the screen.
            g.FillRectangle(new SolidBrush(BackColor), e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);

            // Width - 1 and Height - 1 keep the one-pixel border inside the bitmap. For example, a
            // 300×25 panel draws the rectangle from (0,0) to (299,24).
            g.DrawRectangle(currentBorder, 0, 0, Width - 1, Height - 1);

            g.DrawImage(GeneralImages.Instance.WarningIcon, 7, 4, GeneralImages.Instance.WarningIcon.Width, GeneralImages.Instance.WarningIcon.Height);

            g.DrawString(informationText, GeneralDesign.Instance.DefaultText.Font, new SolidBrush(ForeColor), stringRectangle, sf);

            g.Dispose();
            e.Graphics.DrawImage(buffer, 0, 0);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Marks the buffer stale so OnPaint allocates one of the new size.
            bufferValid = false;
            if (progressBar != null)
            {
                // Centres the bar vertically, rounding up. A panel 25 high with a bar 20 high puts
                // the bar's top at 3 (2.5 rounded up).
                var top = (int)Math.Ceiling((Height - progressBar.Height) / 2.0);
                progressBar.Location = new Point(Width - progressBar.Width - panelPadding.Right, top);
            }
            // Measuring can change Height, which raises this handler again. The second pass
            // measures the same text at the same width and sets the same height, so no further
            // size change follows.
            measureStringRectangle();
            measureTextInformation();
            Invalidate();
        }

        /// <summary>
        /// The text starts 40 pixels plus the left padding from the edge, to the right of the
        /// warning icon drawn at x 7. It ends at the progress bar's left edge less the right
        /// padding when the bar is visible, and otherwise at the panel width less the right
        /// padding.
        /// </summary>
        private void measureStringRectangle()
        {
            if (progressBar == null)
            {
                return;
            }
            if (progressBar.Visible)
            {
                stringRectangle = new RectangleF(40 + panelPadding.Left, panelPadding.Top, progressBar.Left - panelPadding.Left - panelPadding.Right - 40, Height - panelPadding.Top - panelPadding.Bottom);
            }
            else
            {
                stringRectangle = new RectangleF(40 + panelPadding.Left, panelPadding.Top, Width - panelPadding.Left - panelPadding.Right - 40, Height - panelPadding.Top - panelPadding.Bottom);
            }
        }

        /// <summary>
        /// Measures the text wrapped to the text rectangle's width with unlimited height. A
        /// measured height under 20 gives a 25-pixel strip and anything taller gives 35. For
        /// example, 14 gives 25 and 28 gives 35.
        /// </summary>
        private void measureTextInformation()
        {
            var g = Graphics.FromImage(new Bitmap(1, 1));
            var measuredRectangle = g.MeasureString(informationText, GeneralDesign.Instance.DefaultText.Font, new SizeF(stringRectangle.Width, float.MaxValue), sf);

            if (measuredRectangle.Height < 20)
                Height = 25;
            else
                Height = 35;
        }

        #endregion
    }
}
