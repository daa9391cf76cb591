// Stand-in for the INIParser asset (global class): hands on to the ini-parser-netstandard package.
using System.Globalization;
using System.IO;
using System.Linq;
using IniParser.Model;
using IniParser.Parser;

public class INIParser
{
	string path;
	IniData data = new IniData();
	bool changed;

	public void Open(string path)
	{
		this.path = path;
		changed = false;
		var parser = new IniDataParser();
		parser.Configuration.AllowDuplicateKeys = true;
		parser.Configuration.OverrideDuplicateKeys = true;
		parser.Configuration.AllowDuplicateSections = true;
		parser.Configuration.ThrowExceptionsOnError = false;
		// Hand-written files: '#' lines are comments and lines that are neither a section, a comment nor key=value are skipped.
		var lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
		data = parser.Parse(string.Join("\n", lines.Where(l =>
		{
			string t = l.Trim();
			return !t.StartsWith("#") && (t.StartsWith("[") || t.StartsWith(";") || t.IndexOf('=') > 0);
		}))) ?? new IniData();
	}

	public void Close()
	{
		if (changed)
			File.WriteAllText(path, data.ToString());
		changed = false;
	}

	public bool IsSectionExists(string section)
	{
		return data.Sections.ContainsSection(section);
	}

	string Read(string section, string key)
	{
		var s = data.Sections.GetSectionData(section);
		return s == null ? null : s.Keys[key];
	}

	public string ReadValue(string section, string key, string defaultValue)
	{
		return Read(section, key) ?? defaultValue;
	}

	public bool ReadValue(string section, string key, bool defaultValue)
	{
		string v = Read(section, key);
		int i;
		bool b;
		if (int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i != 0;
		return bool.TryParse(v, out b) ? b : defaultValue;
	}

	public int ReadValue(string section, string key, int defaultValue)
	{
		int i;
		return int.TryParse(Read(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
	}

	public double ReadValue(string section, string key, double defaultValue)
	{
		double d;
		return double.TryParse(Read(section, key), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : defaultValue;
	}

	public void WriteValue(string section, string key, string value)
	{
		data[section][key] = value;
		changed = true;
	}

	public void WriteValue(string section, string key, bool value)
	{
		WriteValue(section, key, value ? "1" : "0");
	}

	public void WriteValue(string section, string key, double value)
	{
		WriteValue(section, key, value.ToString("R", CultureInfo.InvariantCulture));
	}
}
