using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security;

namespace Rage;

public class InitializationFile
{
    public extern InitializationFile(string fileName);

    public extern InitializationFile(string fileName, bool autoLayout);

    public extern InitializationFile(string fileName, IFormatProvider formatProvider, bool autoLayout);

    public extern string FileName { get; }

    public extern bool AutoLayout { get; set; }

    public extern bool Exists();

    public extern void ReCreate();

    public extern void Create();

    public extern void Delete();

    public extern void Layout();

    public extern void DeleteSection(string sectionName);

    public extern void DeleteKey(string sectionName, string keyName);

    public extern bool DoesSectionExist(string sectionName);

    public extern bool DoesKeyExist(string sectionName, string keyName);

    public extern string[] GetKeyNames(string sectionName);

    public extern string[] GetSectionNames();

    public extern object Read(Type returnType, string sectionName, string keyName, object defaultValue);

    public extern ReturnType Read<ReturnType>(string sectionName, string keyName, ReturnType defaultValue);

    public extern object ReadEnum(Type enumType, string sectionName, string keyName, object defaultValue);

    public extern EnumType ReadEnum<EnumType>(string sectionName, string keyName, EnumType defaultValue);

    public extern Color ReadColor(string sectionName, string keyName, Color defaultValue);

    public extern bool ReadBoolean(string sectionName, string keyName, bool defaultValue = false);

    public extern decimal ReadDecimal(string sectionName, string keyName, decimal defaultValue = default);

    public extern double ReadDouble(string sectionName, string keyName, double defaultValue = default);

    public extern float ReadSingle(string sectionName, string keyName, float defaultValue = default);

    public extern byte ReadByte(string sectionName, string keyName, byte defaultValue = default);

    public extern short ReadInt16(string sectionName, string keyName, short defaultValue = default);

    public extern int ReadInt32(string sectionName, string keyName, int defaultValue = default);

    public extern long ReadInt64(string sectionName, string keyName, long defaultValue = default);

    public extern ushort ReadUInt16(string sectionName, string keyName, ushort defaultValue = default);

    public extern uint ReadUInt32(string sectionName, string keyName, uint defaultValue = default);

    public extern ulong ReadUInt64(string sectionName, string keyName, ulong defaultValue = default);

    public extern Vector2 ReadVector2(string sectionName, string keyName, Vector2 defaultValue);

    public extern Vector3 ReadVector3(string sectionName, string keyName, Vector3 defaultValue);

    public extern Vector4 ReadVector4(string sectionName, string keyName, Vector4 defaultValue);

    public extern Quaternion ReadQuaternion(string sectionName, string keyName, Quaternion defaultValue);

    public extern Rotator ReadRotator(string sectionName, string keyName, Rotator defaultValue);

    public extern string ReadString(string sectionName, string keyName, string defaultValue = "");

    public extern void Write(string sectionName, string keyName, string value);

    public extern void Write(string sectionName, string keyName, Rotator value);

    public extern void Write(string sectionName, string keyName, Quaternion value);

    public extern void Write(string sectionName, string keyName, Vector4 value);

    public extern void Write(string sectionName, string keyName, Vector3 value);

    public extern void Write(string sectionName, string keyName, Vector2 value);

    public extern void Write(string sectionName, string keyName, ulong value);

    public extern void Write(string sectionName, string keyName, uint value);

    public extern void Write(string sectionName, string keyName, ushort value);

    public extern void Write(string sectionName, string keyName, long value);

    public extern void Write(string sectionName, string keyName, int value);

    public extern void Write(string sectionName, string keyName, short value);

    public extern void Write(string sectionName, string keyName, byte value);

    public extern void Write(string sectionName, string keyName, float value);

    public extern void Write(string sectionName, string keyName, double value);

    public extern void Write(string sectionName, string keyName, decimal value);

    public extern void Write(string sectionName, string keyName, bool value);

    public extern void Write(string sectionName, string keyName, Color value);

    public extern void Write(string sectionName, string keyName, Enum value);

    [Obsolete]
    public extern void Write(string sectionName, string keyName, object value, Type type);

    public extern void Write(string sectionName, string keyName, object value);
}
