/*
 * Reads and writes an INI-style text file made of [section] headers and key=value lines, found
 * through Game.InstallFolder. Nothing is cached: every query loads all lines from disk. Every
 * change goes through Edit, which loads the lines, changes the list and saves it, laying it out
 * first when AutoLayout is set. Section and key lookups ignore case and take the first match.
 * Typed reads parse the value text with TryParse and fall back to the given default. Typed writes
 * format through ToText, so reads and writes agree on the text forms of vectors, colors and
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public class InitializationFile
{
    public InitializationFile(string fileName) : this(fileName, null, false) { }

    public InitializationFile(string fileName, bool autoLayout) : this(fileName, null, autoLayout) { }

    /// <summary>
    /// A null format provider becomes the invariant culture, so numbers are written and parsed with
    /// the same separators on every machine.
    /// </summary>
    public InitializationFile(string fileName, IFormatProvider formatProvider, bool autoLayout) => (FileName, FormatProvider, AutoLayout) = (fileName, formatProvider ?? CultureInfo.InvariantCulture, autoLayout);

    public string FileName { get; }

    public bool AutoLayout { get; set; }

    public bool Exists() => File.Exists(FullPath);

    /// <summary>
    /// Deleting a missing file does not throw, and Create then writes a new file, so the result is
    /// an empty file whether or not one existed.
    /// </summary>
    public void ReCreate() { Delete(); Create(); }

    /// <summary>
    /// An existing file is left untouched; only a missing one gets an empty file, with its folders.
    /// </summary>
    public void Create() { if (!Exists()) Save(new List<string>()); }

    public void Delete() => File.Delete(FullPath);

    /// <summary>
    /// Rewrites the file laid out whatever AutoLayout says.
    /// </summary>
    public void Layout() => Save(LaidOut(Load()));

    /// <summary>
    /// Removes the first matching section's header and every line up to the next header, comments
    /// and blank lines included; a later section with the same name stays.
    /// </summary>
    public void DeleteSection(string sectionName) => Edit(lines => { int start = FindSection(lines, sectionName); if (start >= 0) lines.RemoveRange(start, SectionEnd(lines, start) - start); });

    /// <summary>
    /// Removes only the first matching key line in the first matching section. When either is
    /// absent nothing is removed, but Edit still saves, so a missing file is created empty.
    /// </summary>
    public void DeleteKey(string sectionName, string keyName) => Edit(lines => { int line = FindKey(lines, sectionName, keyName); if (line >= 0) lines.RemoveAt(line); });

    public bool DoesSectionExist(string sectionName) => FindSection(Load(), sectionName) >= 0;

    public bool DoesKeyExist(string sectionName, string keyName) => FindKey(Load(), sectionName, keyName) >= 0;

    /// <summary>
    /// Takes the lines strictly between the header and the next header and keeps those that have a
    /// key; an absent section gives an empty array. For example, [A], x=1, ;y=2, [B] gives just x.
    /// </summary>
    public string[] GetKeyNames(string sectionName) { var lines = Load(); int start = FindSection(lines, sectionName); return start < 0 ? new string[0] : lines.Skip(start + 1).Take(SectionEnd(lines, start) - start - 1).Select(KeyOf).Where(key => key != null).ToArray(); }

    /// <summary>
    /// Lists headers in file order, so a section written twice appears twice.
    /// </summary>
    public string[] GetSectionNames() => Load().Select(SectionOf).Where(section => section != null).ToArray();

    /// <summary>
    /// A missing key and unparsable text both give defaultValue; ReadInt32 on "abc" returns the
    /// default, as it does for an absent key.
    /// </summary>
    public object Read(Type returnType, string sectionName, string keyName, object defaultValue) { string text = ReadText(sectionName, keyName); return text != null && TryParse(returnType, text, out object value) ? value : defaultValue; }

    public ReturnType Read<ReturnType>(string sectionName, string keyName, ReturnType defaultValue) => (ReturnType)Read(typeof(ReturnType), sectionName, keyName, defaultValue);

    public object ReadEnum(Type enumType, string sectionName, string keyName, object defaultValue) => Read(enumType, sectionName, keyName, defaultValue);

    public EnumType ReadEnum<EnumType>(string sectionName, string keyName, EnumType defaultValue) => Read(sectionName, keyName, defaultValue);

    public Color ReadColor(string sectionName, string keyName, Color defaultValue) => Read(sectionName, keyName, defaultValue);

    public bool ReadBoolean(string sectionName, string keyName, bool defaultValue = false) => Read(sectionName, keyName, defaultValue);

    public decimal ReadDecimal(string sectionName, string keyName, decimal defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public double ReadDouble(string sectionName, string keyName, double defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public float ReadSingle(string sectionName, string keyName, float defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public byte ReadByte(string sectionName, string keyName, byte defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public short ReadInt16(string sectionName, string keyName, short defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public int ReadInt32(string sectionName, string keyName, int defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public long ReadInt64(string sectionName, string keyName, long defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public ushort ReadUInt16(string sectionName, string keyName, ushort defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public uint ReadUInt32(string sectionName, string keyName, uint defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public ulong ReadUInt64(string sectionName, string keyName, ulong defaultValue = default) => Read(sectionName, keyName, defaultValue);

    public Vector2 ReadVector2(string sectionName, string keyName, Vector2 defaultValue) => Read(sectionName, keyName, defaultValue);

    public Vector3 ReadVector3(string sectionName, string keyName, Vector3 defaultValue) => Read(sectionName, keyName, defaultValue);

    public Vector4 ReadVector4(string sectionName, string keyName, Vector4 defaultValue) => Read(sectionName, keyName, defaultValue);

    public Quaternion ReadQuaternion(string sectionName, string keyName, Quaternion defaultValue) => Read(sectionName, keyName, defaultValue);

    public Rotator ReadRotator(string sectionName, string keyName, Rotator defaultValue) => Read(sectionName, keyName, defaultValue);

    public string ReadString(string sectionName, string keyName, string defaultValue = "") => Read(sectionName, keyName, defaultValue);

    public void Write(string sectionName, string keyName, string value) => WriteText(sectionName, keyName, value);

    public void Write(string sectionName, string keyName, Rotator value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, Quaternion value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, Vector4 value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, Vector3 value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, Vector2 value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, ulong value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, uint value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, ushort value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, long value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, int value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, short value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, byte value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, float value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, double value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, decimal value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, bool value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, Color value) => WriteText(sectionName, keyName, ToText(value));

    public void Write(string sectionName, string keyName, Enum value) => WriteText(sectionName, keyName, ToText(value));

    [Obsolete]
    public void Write(string sectionName, string keyName, object value, Type type) => Write(sectionName, keyName, value);

    public void Write(string sectionName, string keyName, object value) => WriteText(sectionName, keyName, ToText(value));

    /// <summary>
    /// Field names of each composite type, in the order they are written; reflection reads and sets
    /// public fields with exactly these names.
    /// </summary>
    private static readonly Dictionary<Type, string[]> Components = new Dictionary<Type, string[]>
    {
        [typeof(Vector2)] = new[] { "X", "Y" },
        [typeof(Vector3)] = new[] { "X", "Y", "Z" },
        [typeof(Vector4)] = new[] { "X", "Y", "Z", "W" },
        [typeof(Quaternion)] = new[] { "X", "Y", "Z", "W" },
        [typeof(Rotator)] = new[] { "Pitch", "Roll", "Yaw" },
    };

    /// <summary>
    /// Gets the format that values are read and written in: the invariant culture unless another was given.
    /// </summary>
    private IFormatProvider FormatProvider { get; }

    /// <summary>
    /// Gets the file's full path: a relative <see cref="FileName"/> is in <see cref="Game.InstallFolder"/>, as the game's files are.
    /// </summary>
    private string FullPath => Path.Combine(Game.InstallFolder, FileName);

    /// <summary>
    /// A missing file reads as no lines, so reads return defaults and the first write creates the
    /// file.
    /// </summary>
    private List<string> Load() => Exists() ? File.ReadAllLines(FullPath).ToList() : new List<string>();

    private void Save(List<string> lines)
    {
        // Creates the containing folder when it is absent, so writing into a new subfolder works.
        Directory.CreateDirectory(Path.GetDirectoryName(FullPath));
        File.WriteAllLines(FullPath, lines);
    }

    private void Edit(Action<List<string>> edit)
    {
        List<string> lines = Load();
        edit(lines);
        // Layout runs after the change, so the inserted or replaced line is normalized too.
        Save(AutoLayout ? LaidOut(lines) : lines);
    }

    private static string SectionOf(string line)
    {
        string trimmed = line.Trim();
        // Needs at least two characters with a bracket at each end; the inner name is trimmed, so
        // "[ Main ]" names Main.
        return trimmed.Length > 1 && trimmed[0] == '[' && trimmed[trimmed.Length - 1] == ']' ? trimmed.Substring(1, trimmed.Length - 2).Trim() : null;
    }

    private static string KeyOf(string line)
    {
        string trimmed = line.Trim();
        int equals = trimmed.IndexOf('=');
        // Lines starting with ';' and lines with no '=' or with '=' first have no key; "Speed = 5"
        // gives Speed.
        return trimmed.StartsWith(";") || equals <= 0 ? null : trimmed.Substring(0, equals).Trim();
    }

    /// <summary>
    /// FindIndex stops at the first header whose name matches ignoring case, so lookups never see a
    /// duplicate section after it.
    /// </summary>
    private static int FindSection(List<string> lines, string sectionName) => lines.FindIndex(line => string.Equals(SectionOf(line), sectionName, StringComparison.OrdinalIgnoreCase));

    private static int SectionEnd(List<string> lines, int start)
    {
        int next = lines.FindIndex(start + 1, line => SectionOf(line) != null);
        // With no later header, the section runs to the end of the file.
        return next < 0 ? lines.Count : next;
    }

    private static int FindKey(List<string> lines, string sectionName, string keyName)
    {
        int start = FindSection(lines, sectionName);
        if (start < 0) return -1;

        int end = SectionEnd(lines, start);
        // Searching only up to the next header keeps a same-named key in another section from
        // matching.
        for (int i = start + 1; i < end; i++)
        {
            if (string.Equals(KeyOf(lines[i]), keyName, StringComparison.OrdinalIgnoreCase)) return i;
        }

        return -1;
    }

    private string ReadText(string sectionName, string keyName)
    {
        List<string> lines = Load();
        int line = FindKey(lines, sectionName, keyName);
        // Everything after the first '=' is the trimmed value: "Name = a=b" gives "a=b". Text
        // after a value, as in "5 ; note", stays part of it and then fails to parse.
        return line < 0 ? null : lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
    }

    private void WriteText(string sectionName, string keyName, string value) => Edit(lines =>
    {
        // The key is written as passed, so a replaced line takes the caller's casing and loses its
        // old spacing.
        string entry = $"{keyName}={value}";
        int line = FindKey(lines, sectionName, keyName);
        int start = FindSection(lines, sectionName);

        if (line >= 0)
        {
            lines[line] = entry;
        }
        else if (start < 0)
        {
            // A blank line separates a new section from earlier content, unless the file already
            // ends with a blank line.
            if (lines.Count > 0 && lines[lines.Count - 1].Trim().Length > 0) lines.Add(string.Empty);
            lines.Add($"[{sectionName}]");
            lines.Add(entry);
        }
        else
        {
            // Inserts before the section's trailing blank lines so the separator stays before the
            // next header: [A], x=1, blank, [B] with y=2 written to A gives [A], x=1, y=2, blank,
            // [B].
            int end = SectionEnd(lines, start);
            while (end > start + 1 && lines[end - 1].Trim().Length == 0) end--;
            lines.Insert(end, entry);
        }
    });

    /// <summary>
    /// Lays the lines out: no blank lines but one before each section after the first, and each key as key=value.
    /// </summary>
    private static List<string> LaidOut(List<string> lines)
    {
        var laidOut = new List<string>();

        foreach (string line in lines.Select(line => line.Trim()).Where(line => line.Length > 0))
        {
            if (SectionOf(line) != null && laidOut.Count > 0) laidOut.Add(string.Empty);
            string key = KeyOf(line);
            // For example, "  Speed =  5 " becomes "Speed=5"; header and comment lines are kept,
            // trimmed.
            laidOut.Add(key == null ? line : $"{key}={line.Substring(line.IndexOf('=') + 1).Trim()}");
        }

        return laidOut;
    }

    private string ToText(object value)
    {
        // Named colors are written by name, others as A,R,G,B: an unnamed color with alpha 255 and
        // channels 10, 20 and 30 gives "255,10,20,30".
        if (value is Color color) return color.IsNamedColor ? color.Name : string.Join(",", color.A, color.R, color.G, color.B);
        if (value != null && Components.TryGetValue(value.GetType(), out string[] names))
            return string.Join(" ", names.Select(name => $"{name}:{Convert.ToString(value.GetType().GetField(name).GetValue(value), FormatProvider)}"));

        // Formattable values use the provider, so 1.5 gives "1.5" under the invariant culture;
        // other values use ToString, and null gives an empty string.
        return value is IFormattable formattable ? formattable.ToString(null, FormatProvider) : value?.ToString() ?? string.Empty;
    }

    private bool TryParse(Type type, string text, out object value)
    {
        value = null;

        // Only the exception types listed below count as unparsable text; any other exception
        // reaches the caller.
        try
        {
            // Enums parse ignoring case, and bool.Parse accepts True or False in any case.
            if (type == typeof(string)) value = text;
            else if (type.IsEnum) value = Enum.Parse(type, text, true);
            else if (type == typeof(bool)) value = bool.Parse(text);
            else if (type == typeof(Color)) value = ParseColor(text);
            else if (Components.TryGetValue(type, out string[] names))
            {
                // Each space-separated part must be name:value, and parts may come in any order. A
                // part without a colon, a repeated name or an absent component throws a caught
                // exception, so the read returns the default. Names match case-sensitively.
                var parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(part => part.Split(':')).ToDictionary(pair => pair[0], pair => pair[1]);
                // The new struct is boxed, so each SetValue writes into the box that becomes the
                // result.
                value = Activator.CreateInstance(type);
                foreach (string name in names) type.GetField(name).SetValue(value, float.Parse(parts[name], NumberStyles.Float, FormatProvider));
            }
            else value = Convert.ChangeType(text, type, FormatProvider);

            return true;
        }
        catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is InvalidCastException || exception is ArgumentException || exception is KeyNotFoundException || exception is IndexOutOfRangeException)
        {
            return false;
        }
    }

    private Color ParseColor(string text)
    {
        // Text without a comma must be a known color name such as Red; anything else throws
        // FormatException.
        if (!text.Contains(","))
        {
            Color named = Color.FromName(text);
            return named.IsKnownColor ? named : throw new FormatException($"{text} is not a color.");
        }

        int[] parts = text.Split(',').Select(part => int.Parse(part.Trim(), NumberStyles.Integer, FormatProvider)).ToArray();
        // Four numbers are A,R,G,B; otherwise the first three are R,G,B with full alpha. Two
        // numbers, or a channel outside 0 to 255, throw, and TryParse turns that into the default.
        return parts.Length == 4 ? Color.FromArgb(parts[0], parts[1], parts[2], parts[3]) : Color.FromArgb(parts[0], parts[1], parts[2]);
    }
}
