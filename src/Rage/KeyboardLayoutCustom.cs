/*
 * A keyboard layout defined by data: a table from each special key to the physical key and the
 * Shift, Control and Alt states that type it, plus three language labels. The table round-trips
 * through XML. WriteXml emits the labels as attributes and one KeyDefinition element per entry,
 * and ReadXml rebuilds the table from such elements. Deserialize and Serialize drive both through
 * XmlSerializer. ParseSpecialKey searches the table the other way, from typed key to special key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rage;

[Serializable]
public class KeyboardLayoutCustom : IKeyboardLayout, IXmlSerializable
{
    private string _LanguageIdentifier, _LanguageNameEnglish, _LanguageNameNative;

    public KeyboardLayoutCustom() : this(string.Empty, string.Empty, string.Empty) { }

    public KeyboardLayoutCustom(string languageIdentifier, string languageNameEnglish, string languageNameNative) => (_LanguageIdentifier, _LanguageNameEnglish, _LanguageNameNative) = (languageIdentifier, languageNameEnglish, languageNameNative);

    public Dictionary<Keys, KeyboardLayoutKeyDefinition> KeyDefinitions { get; set; } = new Dictionary<Keys, KeyboardLayoutKeyDefinition>();

    /// <summary>
    /// XmlSerializer calls ReadXml on a new instance made with the parameterless constructor.
    /// </summary>
    public static KeyboardLayoutCustom Deserialize(Stream stream) => (KeyboardLayoutCustom)new XmlSerializer(typeof(KeyboardLayoutCustom)).Deserialize(stream);

    public static KeyboardLayoutCustom Deserialize(string filePath)
    {
        using FileStream stream = File.OpenRead(filePath);
        return Deserialize(stream);
    }

    public virtual XmlSchema GetSchema() => null;

    public virtual void ReadXml(XmlReader reader)
    {
        reader.MoveToContent();
        (_LanguageIdentifier, _LanguageNameEnglish, _LanguageNameNative) = (reader.GetAttribute("LanguageIdentifier"), reader.GetAttribute("LanguageNameEnglish"), reader.GetAttribute("LanguageNameNative"));
        // Replaces any existing table instead of merging into it.
        KeyDefinitions = new Dictionary<Keys, KeyboardLayoutKeyDefinition>();
        bool empty = reader.IsEmptyElement;
        reader.ReadStartElement();
        // A self-closing root has no end tag to read, so reading stops right after the start tag.
        if (empty) return;

        while (reader.MoveToContent() == XmlNodeType.Element)
        {
            Keys Attribute(string name) => (Keys)Enum.Parse(typeof(Keys), reader.GetAttribute(name));
            bool Flag(string name) => XmlConvert.ToBoolean(reader.GetAttribute(name));
            // Every child element is read whatever its name. A repeated For value replaces the
            // earlier entry, and an absent or unknown attribute value throws.
            KeyDefinitions[Attribute("For")] = new KeyboardLayoutKeyDefinition(Attribute("Key"), Flag("RequiresShift"), Flag("RequiresControl"), Flag("RequiresAlt"));
            // Skip moves past the whole element, so the loop reaches the next sibling or the end
            // tag.
            reader.Skip();
        }

        reader.ReadEndElement();
    }

    public virtual void WriteXml(XmlWriter writer)
    {
        // XmlSerializer writes the root element itself; only its attributes and children are
        // written here.
        writer.WriteAttributeString("LanguageIdentifier", _LanguageIdentifier);
        writer.WriteAttributeString("LanguageNameEnglish", _LanguageNameEnglish);
        writer.WriteAttributeString("LanguageNameNative", _LanguageNameNative);

        foreach (KeyValuePair<Keys, KeyboardLayoutKeyDefinition> definition in KeyDefinitions)
        {
            writer.WriteStartElement("KeyDefinition");
            writer.WriteAttributeString("For", definition.Key.ToString());
            writer.WriteAttributeString("Key", definition.Value.Key.ToString());
            writer.WriteAttributeString("RequiresShift", XmlConvert.ToString(definition.Value.RequiresShift));
            writer.WriteAttributeString("RequiresControl", XmlConvert.ToString(definition.Value.RequiresControl));
            writer.WriteAttributeString("RequiresAlt", XmlConvert.ToString(definition.Value.RequiresAlt));
            writer.WriteEndElement();
        }
    }

    public void Serialize(Stream stream) => new XmlSerializer(typeof(KeyboardLayoutCustom)).Serialize(stream, this);

    public void Serialize(string filePath)
    {
        using FileStream stream = File.Create(filePath);
        // File.Create replaces any existing file.
        Serialize(stream);
    }

    /// <summary>
    /// Gives the text of the special key that <paramref name="key"/> with these modifiers types in this layout: the key whose definition it matches; <see langword="null"/> when it matches none.
    /// </summary>
    public virtual string ParseSpecialKey(Keys key, bool shift, bool ctrl, bool alt)
    {
        // When several definitions match, the first one met while enumerating the dictionary wins.
        foreach (KeyValuePair<Keys, KeyboardLayoutKeyDefinition> definition in KeyDefinitions)
        {
            KeyboardLayoutKeyDefinition typed = definition.Value;
            // All three modifier flags must equal the given states, so a definition with
            // RequiresShift false does not match while Shift is down.
            if (typed.Key == key && typed.RequiresShift == shift && typed.RequiresControl == ctrl && typed.RequiresAlt == alt)
                return new KeysConverter().ConvertToInvariantString(definition.Key);
        }

        return null;
    }
}
