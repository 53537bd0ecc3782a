/*
 * Builds the fixed ribbon strip with four buttons: notifications, help, cancel and a split update
 * button. The strip's width grows by padding plus each button's width as the buttons are added.
 * Clicks act on the active tab's data manager or send messenger messages. The update button's
 * drop-down shows check marks that mirror the data manager's Suspended and UseTopCount flags. A
 * background task loads notification documents once and then starts a repeating timer that reloads
 * them and refreshes the badge. LoadingState and DataViewState are set from outside, and together
 * they decide whether Cancel is enabled.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UserData;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using Jallalin.ZalnoZa.Gui.Messages;
using Jallalin.ZalnoZa.Gui.TabElements;
using WelleLia.ArcGISMap.Messages;
using Timer = System.Timers.Timer;
using GalaSoft.MvvmLight.Messaging;

#endregion

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal class RibbonFixed : Ribbon
    {
        #region Instance Fields

        /// <summary>
        /// Last data manager status set from outside. DisableCancel combines it with the data view
        /// state.
        /// </summary>
        private DataManagerStatus loadingState;
        private readonly RibbonButton cancel;
        private readonly RibbonButtonSplit update;
        private readonly RibbonButton ribbonNotificationButton;
        /// <summary>
        /// Created on the task started in the constructor, so it stays null until the first
        /// document load has finished or failed. Dispose uses null-conditional calls, so disposing
        /// before then is harmless.
        /// </summary>
        private Timer _notificationsRefreshTimer;
        /// <summary>
        /// Read once when the timer is set up. While it is false, every document load hides the
        /// badge.
        /// </summary>
        private bool _showNotificationsForArticlesAndReports;
        private DataViewStates _dataViewStates;
        /// <summary>
        /// Set when the first load or a click-triggered retry throws. While set, the notification
        /// button takes the retry path instead of opening the documents window.
        /// </summary>
        private bool _notificationDocumentsError;
        /// <summary>
        /// Kept between clicks and reused while it is alive. A new window is made once the old one
        /// has been disposed.
        /// </summary>
        private NewDocumentsNotificationWindow _newDocumentsNotificationWindow;

        /// <summary>
        /// Stops and disposes the refresh timer before the base disposal, so it raises no further
        /// Elapsed events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _notificationsRefreshTimer?.Stop();
            _notificationsRefreshTimer?.Dispose();

            base.Dispose(disposing);
        }


        #endregion

        #region Construction

        internal RibbonFixed()
        {
            // Width starts at one padding, and each button adds padding plus its own width. With
            // four buttons, width = 5 paddings + the four button widths. For example, a padding of
            // 6 and buttons 40 wide give 6 + 4 × 46 = 190.
            design = DesignLibrary.RibbonFixedDesign;
            
            Height = design.RibbonHeight;
            Width = design.ButtonPadding;

            // Focus tracking is off, so focusing one button in this group does not remove focus
            // from another.
            var group = new RibbonGroup(false);

            ribbonNotificationButton = new RibbonButtonSimple("Analytics", design.Icons.Notifications);
            group.Add(ribbonNotificationButton);
            // Each button's invalidate event is routed to the ribbon's RibbonElementInvalidate
            // handler.
            ribbonNotificationButton.RibbonElementInvalidate += RibbonElementInvalidate;
            ribbonNotificationButton.RibbonButtonClicked += RibbonNotificationButtonClicked;
            Add(ribbonNotificationButton);
            Width += design.ButtonPadding + ribbonNotificationButton.Width;

            // Started on a thread-pool task and not awaited, so the constructor returns before the
            // first document load. A failure of that load is recorded in
            // _notificationDocumentsError, not thrown here.
            Task.Run(SetupNotificationRefreshTimer);
            var ribbonHelpButton = new RibbonButtonSimple("Help", design.Icons.Help);
            group.Add(ribbonHelpButton);
            ribbonHelpButton.RibbonElementInvalidate += RibbonElementInvalidate;
            ribbonHelpButton.RibbonButtonClicked += RibbonHelpButton_RibbonButtonClicked;
            Add(ribbonHelpButton);
            Width += design.ButtonPadding + ribbonHelpButton.Width;


            // Cancel starts disabled. DisableCancel enables it once a loading state other than
            // Idle or a data view state other than Complete is set.
            cancel = new RibbonButtonSimple("Cancel", design.Icons.Cancel) { AllowFocus = false, Enabled = false };
            
            group.Add(cancel);
            cancel.RibbonElementInvalidate += RibbonElementInvalidate;
            cancel.RibbonButtonClicked += CancelRibbonButtonClicked;
            Add(cancel);
            Width += design.ButtonPadding + cancel.Width;


            update = new RibbonButtonSplit("Update (F5)", design.Icons.Update) { AllowFocus = false };
            group.Add(update);
            update.RibbonElementInvalidate += RibbonElementInvalidate;
            update.RibbonButtonSplitClicked += UpdateRibbonButtonSplitClicked;
            update.RibbonButtonSplitOpened += update_RibbonButtonSplitOpened;
            Add(update);
            Width += design.ButtonPadding + update.Width;
        }

        /// <summary>
        /// Only sends a RibbonHelpButtonMessage through the default messenger. Any subscriber
        /// decides what help to show.
        /// </summary>
        private static void RibbonHelpButton_RibbonButtonClicked(RibbonButton source)
        {
            Messenger.Default.Send(new RibbonHelpButtonMessage());
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Rebuilds the drop-down's contents each time it opens. It always adds a manual update
        /// toggle, and adds a top count toggle when the license allows. Each check mark is set from
        /// the active tab's data manager before the form is positioned and shown.
        /// </summary>
        private void update_RibbonButtonSplitOpened(RibbonButtonSplit source)
        {
            // When AllowDropDownOpen returns false, nothing is added and the form is not shown.
            if (!update.AllowDropDownOpen())
            {
                return;
            }

            var updateHeader = new DropDownHeader("Update Options");
            dropDownForm.AddElement(updateHeader);

            var updateSingleLineButton = new DropDownSingleLineButton("Manual update", false);
            updateSingleLineButton.DropDownButtonClicked += ManualUpdateDropDownButtonClicked;
            // The click handlers flip each check mark themselves through SetFocus and RemoveFocus.
            updateSingleLineButton.ToggleButton = false;
            updateSingleLineButton.DisplayCheckboxIcon = true;
            dropDownForm.AddElement(updateSingleLineButton);

            if (UserLicense.Instance.ShowTopCount)
            {
                var optionsPreventDoubleRendering = new DropDownSingleLineButton("Top count", false);
                optionsPreventDoubleRendering.DropDownButtonClicked += TopCountDropDownButtonClicked;
                optionsPreventDoubleRendering.ToggleButton = false;
                optionsPreventDoubleRendering.DisplayCheckboxIcon = true;
                dropDownForm.AddElement(optionsPreventDoubleRendering);
                // The check mark is set to match the data manager's current UseTopCount, so the
                // menu reflects the state at the moment it opens.
                if (TabPanel.MainInstance.ActiveTab.Session.DataManager.UseTopCount)
                {
                    optionsPreventDoubleRendering.SetFocus();
                }
                else
                {
                    optionsPreventDoubleRendering.RemoveFocus();
                }
            }

            if (TabPanel.MainInstance.ActiveTab.Session.DataManager.Suspended)
            {
                updateSingleLineButton.SetFocus();
            }
            else
            {
                updateSingleLineButton.RemoveFocus();
            }

            // The form is placed under the update button, one pixel up so its top edge overlaps
            // the button's bottom edge. For example, a button at top 0 with height 60 puts the
            // form at y 59 before the point is converted to screen coordinates.
            dropDownForm.Location = PointToScreen(new Point(update.Left, update.Top + update.Height - 1));
            dropDownForm.DropDownTheme = DropDownTheme.Fixed;
            dropDownForm.DropDownParent = update;
            update.DropDownOpen = true;
            dropDownForm.Show();
        }

        /// <summary>
        /// Marks the active tab's map dirty before RefreshData runs. It then sends a
        /// SelectionToolMessage with a null tool.
        /// </summary>
        private static void UpdateRibbonButtonSplitClicked(RibbonButtonSplit source)
        {
            TabPanel.MainInstance.ActiveTab.Manager.SetMapDirty();
            TabPanel.MainInstance.ActiveTab.RefreshData();
            Messenger.Default.Send(new SelectionToolMessage { SelectedTool = null });
        }

        /// <summary>
        /// Cancels pending data manager requests and any map reload, then sets the validation state
        /// to UpdateNeeded.
        /// </summary>
        private static void CancelRibbonButtonClicked(RibbonButton source)
        {
            var dm = TabPanel.MainInstance.ActiveTab.Session.DataManager;
            dm.CancelRequests();
            TabPanel.MainInstance.MapView?.CancelReload();
            dm.ValidationState = ValidationState.UpdateNeeded;
        }

        /// <summary>
        /// The button is disabled while this runs and enabled again at the end. It takes one of
        /// three paths. With documents present and no load error, it opens or reuses the documents
        /// window and recounts unread documents for the badge. After a load error, it retries in
        /// the background and reports the problem. Otherwise, it opens the portal page for the
        /// user's hashed id.
        /// </summary>
        private async void RibbonNotificationButtonClicked(RibbonButton source)
        {
            source.Enabled = false;
            var userDataService = UserProfileDataService.Instance;

            if (userDataService.HasLatestDocuments() && !_notificationDocumentsError)
            {
                // The window's read-count callback is wired to
                // OnNumberOfReadDocumentsChangedAction, so marking documents read inside the
                // window updates the badge.
                if (_newDocumentsNotificationWindow == null || _newDocumentsNotificationWindow.IsDisposed)
                {
                    _newDocumentsNotificationWindow = new NewDocumentsNotificationWindow()
                    {
                        NumberOfReadDocumentsChangedPostAction = async (s, e) => await OnNumberOfReadDocumentsChangedAction()
                    };

                    userDataService.SaveNotificationStatus();
                    _newDocumentsNotificationWindow?.UpdateTitleAppendix(" - Last updated: " + userDataService.GetLastUpdatedDateTimeString());
                    _newDocumentsNotificationWindow.Show(this);
                }

                if (_notificationDocumentsError)
                {
                    await LoadDocumentsAndGetNotificationCount();
                }

                // This count covers every unread document from GetLastDocuments without a limit.
                // The timer path instead caps its count at the display limit.
                var numberOfUnseenDocuments = (await userDataService.GetLastDocuments()).Count(d => !d.IsRead);
                ribbonNotificationButton.SetBadgeText(numberOfUnseenDocuments.ToString(), true);

                _newDocumentsNotificationWindow.Focus();
            }
            else if (_notificationDocumentsError)
            {
                // The retry runs on a task that is not awaited, so the message box appears at once
                // while the reload continues. Wait rethrows any load failure, and the catch below
                // sets the error flag again.
                new Task(() =>
                {
                    try
                    {
                        LoadDocumentsAndGetNotificationCount().Wait();
                        _notificationDocumentsError = false;
                    }
                    catch (Exception)
                    {
                        _notificationDocumentsError = true;
                    }
                }).Start();
                System.Windows.Forms.MessageBox.Show("A problem occurred while trying to retrieve data from the server.");
            }
            else
            {
                // With no documents and no error, the default browser opens the portal's clients
                // page, with the user's hashed id as the u query value.
                var userId = UserLicense.Instance.REUserIdMd5Hash;
                var urlForDefaultPage = "https://www.portal.example/clients?u=" + userId;
                Process.Start(new ProcessStartInfo(urlForDefaultPage));
            }

            source.Enabled = true;
        }

        /// <summary>
        /// Called when the window or a start-up link changes read counts, so the badge stays in step with it.
        /// </summary>
        internal async Task OnNumberOfReadDocumentsChangedAction()
        {
            // Counts unread documents from GetLastDocuments with no cap, the same way the click
            // handler does.
            var numberOfUnseenDocuments = (await UserProfileDataService.Instance.GetLastDocuments()).Count(d => !d.IsRead);
            ribbonNotificationButton.SetBadgeText(numberOfUnseenDocuments.ToString(), true);
        }

        /// <summary>
        /// Flips UseTopCount on the active tab's data manager and shows the new value as the check
        /// mark. No refresh is started here.
        /// </summary>
        private static void TopCountDropDownButtonClicked(DropDownButton source)
        {
            var dm = TabPanel.MainInstance.ActiveTab.Session.DataManager;
            if (dm.UseTopCount)
            {
                dm.UseTopCount = false;
                source.RemoveFocus();
            }
            else
            {
                dm.UseTopCount = true;
                source.SetFocus();
            }
        }

        /// <summary>
        /// Flips Suspended. Leaving manual mode also calls RefreshData at once. Entering it only
        /// sets the flag and the check mark.
        /// </summary>
        private static void ManualUpdateDropDownButtonClicked(DropDownButton source)
        {
            var dm = TabPanel.MainInstance.ActiveTab.Session.DataManager;
            if (dm.Suspended)
            {
                dm.Suspended = false;
                dm.RefreshData();
                source.RemoveFocus();
            }
            else
            {
                dm.Suspended = true;
                source.SetFocus();
            }
        }

        /// <summary>
        /// Runs once from the constructor's task. It reads the article and report notification
        /// setting, tries a first load, and starts the timer whether or not that load failed.
        /// AutoReset makes the timer fire repeatedly at the interval given by the user profile
        /// service.
        /// </summary>
        private async Task SetupNotificationRefreshTimer()
        {
            _showNotificationsForArticlesAndReports = CoreApiServiceConsumer.Instance.ShowNotificationsForArticlesAndReports();
            try
            {
                await LoadDocumentsAndGetNotificationCount();
            }
            catch (Exception)
            {
                _notificationDocumentsError = true;

            }
            // A System.Timers.Timer with no synchronizing object raises Elapsed on a thread-pool
            // thread, so the periodic loads below run there.
            _notificationsRefreshTimer = new Timer();
            // The task returned by each periodic load is discarded, so its failures never reach
            // _notificationDocumentsError. Only the first load and the click-handler retry set
            // that flag.
            _notificationsRefreshTimer.Elapsed += (_, __) => LoadDocumentsAndGetNotificationCount();
            _notificationsRefreshTimer.Interval = UserProfileDataService.Instance.GetNotificationTimeoutInMilliseconds();
            _notificationsRefreshTimer.AutoReset = true;
            _notificationsRefreshTimer.Start();

        }

        /// <summary>
        /// Every call fetches from the server first. It then hides the badge when article and
        /// report notifications are off or the service reports no latest documents.
        /// </summary>
        private async Task LoadDocumentsAndGetNotificationCount()
        {
            var userDataService = UserProfileDataService.Instance;
            var documents = await userDataService.GetLatestDocumentsFromServer();
            if (!_showNotificationsForArticlesAndReports || !userDataService.HasLatestDocuments() )
            {
                ribbonNotificationButton.HideBadge();
                return;
            }

            var notReadArticles = documents.Where(article => !article.IsRead).ToList();
            var numberOfDocumentsForDisplay = userDataService.GetNumberOfDocumentsForDisplayInTheNotificationTab();

            // The badge shows the unread count capped at the display limit. For example, 12 unread
            // with a limit of 10 shows 10, and 3 unread shows 3.
            var newArticlesCount = notReadArticles.Count < numberOfDocumentsForDisplay ? notReadArticles.Count : numberOfDocumentsForDisplay;
            ribbonNotificationButton.SetBadgeText(newArticlesCount.ToString(), true);

            // If a documents window exists, it reloads its items and refreshes its last-updated
            // title.
            _newDocumentsNotificationWindow?.LoadDocumentItems();
            _newDocumentsNotificationWindow?.UpdateTitleAppendix(" - Last updated: " + userDataService.GetLastUpdatedDateTimeString());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Both state setters ignore unchanged values. Any change recomputes whether Cancel is
        /// enabled, using both states.
        /// </summary>
        internal DataManagerStatus LoadingState
        {
            get { return loadingState; }
            set
            {
                if (loadingState == value)
                    return;
                loadingState = value;
                DisableCancel();
            }
        }

        internal DataViewStates DataViewState
        {
            get { return _dataViewStates; }
            set
            {
                if (_dataViewStates == value)
                {
                    return;
                }
                _dataViewStates = value;
                DisableCancel();

            }
        }

        #endregion

        #region Support methods

        private void DisableCancel()
        {
            // Sets Cancel's Enabled flag in both directions. Only Idle together with Complete
            // disables it. For example, Idle with Painting keeps Cancel enabled.
            cancel.Enabled = loadingState != DataManagerStatus.Idle || _dataViewStates != DataViewStates.Complete;
        }

        #endregion

    }
}
