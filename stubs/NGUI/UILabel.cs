// Stand-in for NGUI's UILabel: a widget showing text in a bitmap font, with an effect style and [url=...] links.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
	}

	public string text = "";
	public UIFont bitmapFont;
	public int fontSize = 16;
	public Effect effectStyle = Effect.None;

	/// <summary>
	/// The [url=...] link under a world position, or null. Without glyph metrics the label is laid out
	/// as a grid: the printed text (markup removed) split into lines, the label's width and height
	/// shared out evenly among the columns of the longest line and among the lines, centred on the
	/// label's position.
	/// </summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		List<string> urls;
		List<int> urlOf;
		string printed = Printed(out urls, out urlOf);
		int index = GetCharacterIndexAtPosition(printed, worldPos);
		if (index < 0 || urlOf[index] < 0) return null;
		return urls[urlOf[index]];
	}

	int GetCharacterIndexAtPosition(string printed, Vector3 worldPos)
	{
		if (printed.Length == 0) return -1;
		string[] lines = printed.Split('\n');
		int columns = 1;
		foreach (string line in lines)
			if (line.Length > columns) columns = line.Length;

		Vector3 local = worldPos - transform.position;
		float left = -width * 0.5f;
		float top = height * 0.5f;
		float cellW = (float)width / columns;
		float cellH = (float)height / lines.Length;
		int col = Mathf.FloorToInt((local.x - left) / cellW);
		int row = Mathf.FloorToInt((top - local.y) / cellH);
		if (row < 0 || row >= lines.Length || col < 0 || col >= lines[row].Length) return -1;

		int index = 0;
		for (int i = 0; i < row; i++) index += lines[i].Length + 1;
		return index + col;
	}

	/// <summary>
	/// The text as shown: [url=X]...[/url], colour codes [rrggbb] / [-] and [b] style tags are dropped.
	/// urlOf gives for each shown character the index into urls of the link it belongs to, or -1.
	/// </summary>
	string Printed(out List<string> urls, out List<int> urlOf)
	{
		urls = new List<string>();
		urlOf = new List<int>();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string s = text ?? "";
		int current = -1;
		int i = 0;
		while (i < s.Length)
		{
			if (s[i] == '[')
			{
				int close = s.IndexOf(']', i + 1);
				if (close > i)
				{
					string tag = s.Substring(i + 1, close - i - 1);
					if (tag.StartsWith("url="))
					{
						urls.Add(tag.Substring(4));
						current = urls.Count - 1;
						i = close + 1;
						continue;
					}
					if (tag == "/url")
					{
						current = -1;
						i = close + 1;
						continue;
					}
					if (IsStyleTag(tag))
					{
						i = close + 1;
						continue;
					}
				}
			}
			sb.Append(s[i]);
			urlOf.Add(s[i] == '\n' ? -1 : current);
			i++;
		}
		return sb.ToString();
	}

	static bool IsStyleTag(string tag)
	{
		if (tag == "-") return true;
		string t = tag.StartsWith("/") ? tag.Substring(1) : tag;
		if (t == "b" || t == "i" || t == "u" || t == "s" || t == "c" || t == "sub" || t == "sup") return true;
		if (t.Length != 6 && t.Length != 8) return false;
		foreach (char ch in t)
			if (!System.Uri.IsHexDigit(ch)) return false;
		return true;
	}
}
