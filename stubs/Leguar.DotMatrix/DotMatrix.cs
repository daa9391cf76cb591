// Stand-in for the Leguar Dot Matrix asset: a grid of dots and a controller that keeps the texts it is given.
using System.Collections.Generic;
using UnityEngine;

namespace Leguar.DotMatrix
{
	public class DotMatrix : MonoBehaviour
	{
		public int widthInDots = 5, heightInDots = 5;
		DisplayModel displayModel;
		Controller controller;

		public DisplayModel GetDisplayModel()
		{
			if (displayModel == null)
				displayModel = new DisplayModel(widthInDots, heightInDots);
			return displayModel;
		}

		public Controller GetController()
		{
			if (controller == null)
				controller = new Controller();
			return controller;
		}
	}

	public class DisplayModel
	{
		// content[y, x]: 0 off, 1 on.
		public int[,] content;

		public DisplayModel(int width, int height)
		{
			content = new int[height, width];
		}

		public void Clear()
		{
			content = new int[content.GetLength(0), content.GetLength(1)];
		}

		public void FillRow(int y)
		{
			for (int x = 0; x < content.GetLength(1); x++)
				content[y, x] = 1;
		}

		public void FillColumn(int x)
		{
			for (int y = 0; y < content.GetLength(0); y++)
				content[y, x] = 1;
		}

		public void SetDot(int x, int y, bool on)
		{
			content[y, x] = on ? 1 : 0;
		}

		public void SetFullContent(int[,] newContent)
		{
			content = (int[,])newContent.Clone();
		}
	}

	public class Controller
	{
		// Every command given, oldest first; shownText is the text of the newest one.
		public List<TextCommand> commands = new List<TextCommand>();
		public string shownText;

		public void AddCommand(TextCommand command)
		{
			commands.Add(command);
			shownText = command.text;
		}
	}

	public class TextCommand
	{
		public string text;

		public TextCommand(string text)
		{
			this.text = text;
		}
	}
}
