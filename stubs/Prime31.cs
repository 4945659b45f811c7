// Stand-in for Prime31's Etcetera plugin (native Android alerts), written from the game's calls,
// not from the library's source. An alert is printed with Engine.Say and stays open until the
// host answers it with one of its button labels.
using System;
using UnityEngine;

namespace Prime31
{
	/// <summary>The alert on screen, as the host sees it.</summary>
	public class OpenedAlert
	{
		public string Title;
		public string Message;
		public string[] Buttons;
	}

	public static class EtceteraAndroid
	{
		static OpenedAlert openAlert;

		static EtceteraAndroid()
		{
			Engine.OnReset += () => openAlert = null;
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			Open(title, message, new[] { positiveButton });
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Open(title, message, new[] { positiveButton, negativeButton });
		}

		static void Open(string title, string message, string[] buttons)
		{
			// A new alert replaces one still open.
			openAlert = new OpenedAlert { Title = title, Message = message, Buttons = buttons };
			Engine.Say("[Alert] " + title + ": " + message + "  [" + string.Join("] [", buttons) + "]");
		}

		// ---- host handles ----

		/// <summary>The open alert, or null when none is open.</summary>
		public static OpenedAlert OpenAlert
		{
			get { return openAlert; }
		}

		/// <summary>
		/// Presses the button with this label on the open alert: closes it and raises
		/// EtceteraAndroidManager.alertButtonClickedEvent with the label. Returns false (and does
		/// nothing) when no alert is open or it has no such button.
		/// </summary>
		public static bool Answer(string label)
		{
			if (openAlert == null || Array.IndexOf(openAlert.Buttons, label) < 0)
				return false;
			openAlert = null;
			Engine.Say("[Alert] answered: " + label);
			EtceteraAndroidManager.RaiseAlertButtonClicked(label);
			return true;
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;

		static EtceteraAndroidManager()
		{
			Engine.OnReset += () => alertButtonClickedEvent = null;
		}

		internal static void RaiseAlertButtonClicked(string label)
		{
			var handler = alertButtonClickedEvent;
			if (handler != null)
				handler(label);
		}
	}
}
