// Stand-in for the XenStudio Easy Message Box asset: prints the box to standard output and keeps it open until the host presses one of its buttons.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace XenStudio.UI
{
	public enum Buttons { Button1 }
	public enum InAnimationTypes { Popup }
	public enum OutAnimationTypes { None }
	public enum MessageLayout { Horizontal }
	public enum MultipleCallBehaviours { ShowNewInstance }
	public enum DragTypes { TitleOnly }

	public class EasyMessageBox
	{
		// The boxes still open, oldest first.
		public static List<EasyMessageBox> openBoxes = new List<EasyMessageBox>();

		public string message, button1Text, button2Text;
		public Action button1Callback, button2Callback;

		public static void Show(string message)
		{
			Open(new EasyMessageBox { message = message, button1Text = "OK" });
		}

		public static void Show(string message, string title, Color? titleColor, Color? messageColor, bool showCloseButton, Action closeCallback,
			string button1Text, Action button1Callback, Color? button1Color,
			string button2Text, Action button2Callback, Color? button2Color,
			string button3Text, Action button3Callback, Color? button3Color,
			Action openCallback, bool closeOnClickOutside, Color? backgroundColor, Color? panelColor, string iconName,
			Buttons defaultButton, InAnimationTypes inAnimation, float? inAnimationDuration, Action inAnimationDone,
			OutAnimationTypes outAnimation, float? outAnimationDuration, MessageLayout layout,
			MultipleCallBehaviours multipleCallBehaviour, DragTypes dragType, float autoCloseSeconds)
		{
			Open(new EasyMessageBox { message = message, button1Text = button1Text, button1Callback = button1Callback, button2Text = button2Text, button2Callback = button2Callback });
		}

		static void Open(EasyMessageBox box)
		{
			openBoxes.Add(box);
			Console.WriteLine("[message box] " + box.message);
			Console.WriteLine("[message box] buttons: 1 = " + box.button1Text + (box.button2Text != null ? ", 2 = " + box.button2Text : ""));
		}

		// For the host: presses button 1 or 2 of the newest open box, runs its callback (if any) and closes the box. False when no box is open.
		public static bool PressButton(int button)
		{
			if (openBoxes.Count == 0)
				return false;
			EasyMessageBox box = openBoxes[openBoxes.Count - 1];
			openBoxes.Remove(box);
			Action callback = button == 2 ? box.button2Callback : box.button1Callback;
			if (callback != null)
				callback();
			return true;
		}
	}
}
