/*
 * Shows the user's recent system messages one at a time with previous/next navigation, each in its
 * own SystemMessageScreen, and on Close stores the version of the first message the user chose to
 * stop seeing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Properties;
using WelleLia.CubeBrowser.Package;
using General = Jallalin.ZalnoZa.Properties.General;

namespace Jallalin.ZalnoZa.Gui.Help
{
	public partial class SystemMessageForm : Form
	{
		public const string ZERO_VERSION = "0.0.0.0";
		private int _currentScreen;
		private readonly List<SystemMessageScreen> _messageScreens = new List<SystemMessageScreen>();

		public SystemMessageForm()
		{
			InitializeComponent();
			SetNextAndPrevButtons(false, false);
		}

		protected override void OnLoad(EventArgs e)
		{
			// base.OnLoad raises Load, so SystemMessageForm_Load sets the icon before the screens
			// are built.
			base.OnLoad(e);


			if (UserLicense.Instance.RecentSystemMessages == null || UserLicense.Instance.RecentSystemMessages.Count <= 0)
				return;

			foreach (var systemMessage in UserLicense.Instance.RecentSystemMessages)
			{
				// Every screen is added visible at the same spot; the first one added sits
				// frontmost, so message 0 shows until navigation hides the others.
				var msgScreen = new SystemMessageScreen(systemMessage) {Visible = true};
				_messageScreens.Add(msgScreen);
				Controls.Add(msgScreen);
			}

			if (UserLicense.Instance.RecentSystemMessages.Count > 1)
			{
				SetNextAndPrevButtons(false, true);
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// When no screen is ticked, including when there were no messages, ZERO_VERSION is
			// stored.
			General.Default.LastShownMessageVersion = _messageScreens.Any(c => c.SaveLastStstemMessageVersion) ?
				_messageScreens.First(c => c.SaveLastStstemMessageVersion).AssociatedMessage.Version : ZERO_VERSION;
			
			Close();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			if (_currentScreen == _messageScreens.Count - 1)
			{
				return;
			}
			_currentScreen++;
			// Next stays visible only while the new index is at most Count - 2: with 3 messages,
			// moving to index 2 hides it.
			SetNextAndPrevButtons(true, _currentScreen <= _messageScreens.Count - 2);
			SetVisibleScreen();
		}

		private void btnPrev_Click(object sender, EventArgs e)
		{
			if (_currentScreen == 0)
			{
				return;
			}
			_currentScreen--;
			SetNextAndPrevButtons(_currentScreen > 0, true);
			SetVisibleScreen();
		}

		private void SetNextAndPrevButtons(bool prev, bool next)
		{
			btnPrev.Visible = prev;
			btnNext.Visible = next;
		}

		private void SetVisibleScreen()
		{
			_messageScreens[_currentScreen].Visible = true;
			for (int i = 0; i < _messageScreens.Count; i++)
			{
				if (i != _currentScreen)
				{
					_messageScreens[i].Visible = false;
				}
			}
		}

		private void SystemMessageForm_Load(object sender, EventArgs e)
		{
			Icon = Resources.AppIcon;
		}
	}
}
