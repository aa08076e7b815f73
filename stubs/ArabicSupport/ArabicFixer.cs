// Stand-in for the ArabicSupport plug-in (ArabicFixer): a plain version, no letter reshaping. Lines holding
// Arabic letters are put in display order for a left-to-right renderer (the line reversed, runs of
// Latin words and numbers kept reading left to right); diacritics are dropped unless asked for and digits
// become Arabic-Indic ones if asked. Text without Arabic letters comes back unchanged.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		/// <summary>Fix without diacritics, with Arabic-Indic digits.</summary>
		public static string Fix(string str)
		{
			return Fix(str, false, true);
		}

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers)
		{
			if (string.IsNullOrEmpty(str)) return str;
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++)
				lines[i] = FixLine(lines[i], showTashkeel, useHinduNumbers);
			return string.Join("\n", lines);
		}

		static string FixLine(string line, bool showTashkeel, bool useHinduNumbers)
		{
			bool hasArabic = false;
			foreach (char c in line)
				if (IsArabicLetter(c)) { hasArabic = true; break; }
			if (!hasArabic) return line;

			StringBuilder kept = new StringBuilder();
			foreach (char c in line)
			{
				if (!showTashkeel && IsTashkeel(c)) continue;
				if (useHinduNumbers && c >= '0' && c <= '9') kept.Append((char)('\u0660' + (c - '0')));
				else kept.Append(c);
			}

			// Split into runs: runs of Latin words and runs of digits stay in their order; everything else
			// is taken character by character; then the order of the runs is reversed.
			List<string> runs = new List<string>();
			int i = 0;
			string s = kept.ToString();
			while (i < s.Length)
			{
				int kind = RunKind(s[i]);
				if (kind != 0)
				{
					int j = i + 1;
					while (j < s.Length && (RunKind(s[j]) == kind || (Joins(s[j], kind) && j + 1 < s.Length && RunKind(s[j + 1]) == kind)))
						j++;
					runs.Add(s.Substring(i, j - i));
					i = j;
				}
				else
				{
					runs.Add(MirrorBracket(s[i]).ToString());
					i++;
				}
			}
			runs.Reverse();
			return string.Concat(runs);
		}

		static bool IsArabicLetter(char c)
		{
			return (c >= '\u0621' && c <= '\u064A') || (c >= '\u0671' && c <= '\u06D3') || (c >= '\uFB50' && c <= '\uFDFF') || (c >= '\uFE70' && c <= '\uFEFC');
		}

		static bool IsTashkeel(char c)
		{
			return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
		}

		/// <summary>1 for a Latin letter, 2 for a digit (either kind), 0 for anything else.</summary>
		static int RunKind(char c)
		{
			if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')) return 1;
			if ((c >= '0' && c <= '9') || (c >= '\u0660' && c <= '\u0669')) return 2;
			return 0;
		}

		/// <summary>Characters that stay inside a run when the same kind follows them.</summary>
		static bool Joins(char c, int kind)
		{
			if (kind == 1) return c == ' ' || c == '-' || c == '\'' || c == '.';
			return c == '.' || c == ',' || c == ':' || c == '/';
		}

		static char MirrorBracket(char c)
		{
			switch (c)
			{
				case '(': return ')';
				case ')': return '(';
				case '[': return ']';
				case ']': return '[';
				case '{': return '}';
				case '}': return '{';
				case '<': return '>';
				case '>': return '<';
				default: return c;
			}
		}
	}
}
