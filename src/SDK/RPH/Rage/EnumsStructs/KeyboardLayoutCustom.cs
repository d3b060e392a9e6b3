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
    public extern KeyboardLayoutCustom();

    public extern KeyboardLayoutCustom(string languageIdentifier, string languageNameEnglish, string languageNameNative);

    public extern Dictionary<Keys, KeyboardLayoutKeyDefinition> KeyDefinitions { get; set; }

    public static extern KeyboardLayoutCustom Deserialize(Stream stream);

    public static extern KeyboardLayoutCustom Deserialize(string filePath);

    public virtual extern XmlSchema GetSchema();

    public virtual extern void ReadXml(XmlReader reader);

    public virtual extern void WriteXml(XmlWriter writer);

    public extern void Serialize(Stream stream);

    public extern void Serialize(string filePath);

    public virtual extern string ParseSpecialKey(Keys key, bool shift, bool ctrl, bool alt);
}
