/*
 * Holds the identity and capability record of a flat cable module and converts it to and from a
 * fixed 63-byte little-endian block through BinaryWriter and BinaryReader. Part and serial numbers
 * live in fixed ASCII byte buffers that the string properties pad and trim, while each enum
 * travels as one byte, with 255 meaning Undefined. A new instance is stamped with the current
 * week, year and Unix time, and Deserialize overwrites all three stamps. Serialize writes this
 * class's fields and does not call the base serializer. Equals and GetHashCode cover every field
 * declared here except Epoch, and ToString lists the public properties by reflection.
 */
namespace com.lanmeno.telvonia.ConfigModels.FlatCable
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    /// <seealso cref="ConfigModel" />
    [Serializable]
    public sealed class FlatCableConfigModel : ConfigModel
    {
        #region Members

        /// <summary>
        /// Fixed 8-byte buffer behind PartNumber; it is never replaced, so Serialize can always
        /// write exactly PartNumberSize bytes from it.
        /// </summary>
        private readonly byte[] _partNumber = new byte[PartNumberSize];

        /// <summary>
        /// Fixed 20-byte buffer behind SerialNumber, handled the same way as the part number
        /// buffer.
        /// </summary>
        private readonly byte[] _serialNumber = new byte[SerialNumberSize];

        #endregion Members

        /// <summary>
        /// Matches the bytes Serialize writes: 8 part + 3 power + 1 module + 11 reserved + 6 type
        /// and length + 20 serial + 1 week + 2 year + 3 vendor and flags + 8 epoch = 63. It hides
        /// the inherited Length, so code that reads Length through ConfigModel gets the base
        /// member.
        /// </summary>
        public new const byte Length = 63;

        private const int PartNumberSize = 8;

        private const byte SerialNumberSize = 20;

        /// <summary>
        /// Zero bytes written after ModuleType. Deserialize reads and discards the same 11 bytes so
        /// that the later fields stay aligned.
        /// </summary>
        private const byte ReservedSize = 11;

        private const int MAUnit = 25;

        /// <summary>
        /// Each enum property defaults to Undefined (255) and is stored as one byte. Convert.ToByte
        /// in Serialize throws OverflowException for a cast value outside 0 to 255.
        /// </summary>
        public EnumModuleType ModuleType { get; set; } = EnumModuleType.Undefined;

        public EnumSubtype SubType { get; set; } = EnumSubtype.Undefined;

        public EnumConnectionType PrimaryType { get; set; } = EnumConnectionType.Undefined;

        public EnumLength PrimaryLength { get; set; } = EnumLength.Undefined;

        public EnumConnectionType SecondaryType { get; set; } = EnumConnectionType.Undefined;

        public EnumLength SecondaryLength { get; set; } = EnumLength.Undefined;

        public EnumUSBType UsbType { get; set; } = EnumUSBType.Undefined;

        public string PartNumber
        {
            // Decodes all 8 bytes and strips trailing zero padding. For example, bytes
            // 'A','B','1','2',0,0,0,0 read back as "AB12".
            get => Encoding.ASCII.GetString(_partNumber).TrimEnd((char)0);
            // Null or empty clears the buffer, so the getter then returns an empty string.
            set => SetProperty(_partNumber, value, PartNumberSize);
        }

        public byte Power12ma { get; set; }

        public byte Power33ma { get; set; }

        public byte Power50ma { get; set; }

        public string SerialNumber
        {
            get => Encoding.ASCII.GetString(_serialNumber).TrimEnd((char)0);
            set => SetProperty(_serialNumber, value, SerialNumberSize);
        }

        public byte MfrWeek { get; set; }

        /// <summary>
        /// Written as two bytes, low byte first, because BinaryWriter is little-endian.
        /// </summary>
        public ushort MfrYear { get; set; }

        public EnumVendor Vendor { get; set; } = EnumVendor.Undefined;

        public EnumNoYes WakeupSupported { get; set; } = EnumNoYes.Undefined;

        public EnumNoYes ResetSupported { get; set; } = EnumNoYes.Undefined;

        /// <summary>
        /// Unix seconds at construction. DateTimeOffset applies the local offset, so the count is
        /// UTC-based. This is the last 8 bytes of the block.
        /// </summary>
        public long Epoch { get; set; } = new DateTimeOffset(DateTime.Now).ToUnixTimeSeconds();

        #region Constructors

        public FlatCableConfigModel()
        {
            var cal = new GregorianCalendar(GregorianCalendarTypes.Localized);

            // The week rule and first day are passed explicitly, giving a week number from 1 to 53
            // that fits the byte. All stamps use local DateTime.Now.
            MfrWeek = (byte)cal.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            // Parsed from the current year, formatted in the invariant (Gregorian) calendar, and
            // stored in the 2-byte field written by Serialize.
            MfrYear = ushort.Parse(DateTime.Now.ToString("yyyy", CultureInfo.InvariantCulture));
        }

        #endregion Constructors

        #region Methods

        public override string ToString()
        {
            var sb = new StringBuilder();

            // Covers inherited public properties as well as those declared here. Enums print their
            // member names, and a null value leaves nothing after " = ".
            foreach (var pi in GetType().GetProperties(System.Reflection.BindingFlags.Instance |
                                                       System.Reflection.BindingFlags.Public))
            {
                if (!pi.CanRead)
                {
                    continue;
                }

                sb.Append(pi.Name).Append(" = ");

                if (pi.PropertyType == typeof(string))
                {
                    sb.Append("\"");
                }

                sb.Append(pi.GetValue(this));

                if (pi.PropertyType == typeof(string))
                {
                    sb.Append("\"");
                }

                sb.Append(Environment.NewLine);
            }

            return sb.ToString();
        }

        /// <param name="w"></param>
        public override void Serialize(BinaryWriter w)
        {
            if (w == null)
            {
                throw new ArgumentNullException(nameof(w));
            }

            // This write order is the wire format. Deserialize must read in the same order, and
            // inserting a field shifts every later offset.
            w.Write(_partNumber, 0, PartNumberSize);
            w.Write(Power12ma);
            w.Write(Power33ma);
            w.Write(Power50ma);
            w.Write(Convert.ToByte(ModuleType));
            w.Write(new byte[ReservedSize]);
            w.Write(Convert.ToByte(SubType));
            w.Write(Convert.ToByte(PrimaryType));
            w.Write(Convert.ToByte(PrimaryLength));
            w.Write(Convert.ToByte(SecondaryType));
            w.Write(Convert.ToByte(SecondaryLength));
            w.Write(Convert.ToByte(UsbType));
            // Writes the whole buffer, including its zero padding, so the serial number always
            // occupies 20 bytes.
            w.Write(_serialNumber, 0, SerialNumberSize);
            w.Write(MfrWeek);
            w.Write(MfrYear);
            w.Write(Convert.ToByte(Vendor));
            w.Write(Convert.ToByte(WakeupSupported));
            w.Write(Convert.ToByte(ResetSupported));
            // The 8-byte Int64 fills offsets 55 to 62 and completes the 63 bytes.
            w.Write(Epoch);
        }

        /// <param name="r"></param>
        public override void Deserialize(BinaryReader r)
        {
            // A null reader is rejected before any byte is consumed.
            if (r == null)
            {
                throw new ArgumentException(nameof(r));
            }
            // Copies into the existing buffer so that its fixed size is kept. If the stream ends
            // early, the next ReadByte throws EndOfStreamException, and the fields read so far
            // stay overwritten.
            r.ReadBytes(PartNumberSize).CopyTo(_partNumber, 0);
            Power12ma = r.ReadByte();
            Power33ma = r.ReadByte();
            Power50ma = r.ReadByte();
            ModuleType = SerializableObject.ToEnum<EnumModuleType>(r.ReadByte());
            // The reserved bytes are consumed and their contents ignored.
            r.ReadBytes(ReservedSize);
            SubType = SerializableObject.ToEnum<EnumSubtype>(r.ReadByte());
            PrimaryType = SerializableObject.ToEnum<EnumConnectionType>(r.ReadByte());
            PrimaryLength = SerializableObject.ToEnum<EnumLength>(r.ReadByte());
            SecondaryType = SerializableObject.ToEnum<EnumConnectionType>(r.ReadByte());
            SecondaryLength = SerializableObject.ToEnum<EnumLength>(r.ReadByte());
            UsbType = SerializableObject.ToEnum<EnumUSBType>(r.ReadByte());
            r.ReadBytes(SerialNumberSize).CopyTo(_serialNumber, 0);
            MfrWeek = r.ReadByte();
            MfrYear = r.ReadUInt16();
            Vendor = SerializableObject.ToEnum<EnumVendor>(r.ReadByte());
            WakeupSupported = SerializableObject.ToEnum<EnumNoYes>(r.ReadByte());
            ResetSupported = SerializableObject.ToEnum<EnumNoYes>(r.ReadByte());
            // Read last, this replaces the construction-time stamp with the stored one.
            Epoch = r.ReadInt64();
        }

        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument or another type yields false; the class is sealed, so no subclass
            // can match.
            var other = obj as FlatCableConfigModel;
            // Compares the raw buffers rather than the trimmed strings and leaves Epoch out, so
            // two records that differ only in their stamp are equal.
            return (other != null) && _partNumber.SequenceEqual(other._partNumber)
                   && _serialNumber.SequenceEqual(other._serialNumber) && Power33ma == other.Power33ma
                   && Power12ma == other.Power12ma && Power50ma == other.Power50ma
                   && ModuleType == other.ModuleType && SubType == other.SubType
                   && PrimaryType == other.PrimaryType && PrimaryLength == other.PrimaryLength
                   && SecondaryType == other.SecondaryType && SecondaryLength == other.SecondaryLength
                   && UsbType == other.UsbType && MfrWeek == other.MfrWeek && MfrYear == other.MfrYear
                   && Vendor == other.Vendor && WakeupSupported == other.WakeupSupported
                   && ResetSupported == other.ResetSupported;
        }

        public override int GetHashCode()
        {
            // Seed-and-multiply combining over the same fields as Equals, without Epoch. It hashes
            // the trimmed strings, and equal buffers give equal strings, so equal objects hash
            // alike.
            var hashCode = 125431479;
            hashCode = hashCode * -1521134295 + PartNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + SerialNumber.GetHashCode();
            hashCode = hashCode * -1521134295 + Power33ma.GetHashCode();
            hashCode = hashCode * -1521134295 + Power12ma.GetHashCode();
            hashCode = hashCode * -1521134295 + Power50ma.GetHashCode();
            hashCode = hashCode * -1521134295 + ModuleType.GetHashCode();
            hashCode = hashCode * -1521134295 + SubType.GetHashCode();
            hashCode = hashCode * -1521134295 + PrimaryType.GetHashCode();
            hashCode = hashCode * -1521134295 + PrimaryLength.GetHashCode();
            hashCode = hashCode * -1521134295 + SecondaryType.GetHashCode();
            hashCode = hashCode * -1521134295 + SecondaryLength.GetHashCode();
            hashCode = hashCode * -1521134295 + UsbType.GetHashCode();
            hashCode = hashCode * -1521134295 + MfrWeek.GetHashCode();
            hashCode = hashCode * -1521134295 + MfrYear.GetHashCode();
            hashCode = hashCode * -1521134295 + Vendor.GetHashCode();
            hashCode = hashCode * -1521134295 + WakeupSupported.GetHashCode();
            hashCode = hashCode * -1521134295 + ResetSupported.GetHashCode();
            return hashCode;
        }

        /// <param name="bytes"></param>
        /// <param name="value"></param>
        /// <param name="count"></param>
        private void SetProperty(byte[] bytes, string value, int count)
        {
            // Clearing first stops a shorter value from keeping the tail of the old one. Without
            // it, "XY" written over "ABCDEFGH" would read back as "XYCDEFGH".
            Array.Clear(bytes, 0, bytes.Length);
            if (!String.IsNullOrEmpty(value))
            {
                // Copies at most count characters, so "ABCDEFGHIJ" becomes "ABCDEFGH" in the
                // 8-byte part buffer. Encoding.ASCII turns characters outside ASCII into '?'.
                Encoding.ASCII.GetBytes(value, 0, Math.Min(value.Length, count), bytes, 0);
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// With no XmlEnum on these members, XML uses the identifiers Input and Output, while
    /// Description gives the display text.
    /// </summary>
    public enum EnumModuleType
    {
        [Description("Host")]
        Input = 0,

        [Description("Console")]
        Output = 1,

        [Description("")]
        Undefined = 255
    }

    public enum EnumSubtype
    {
        [Description("Cable")]
        Cable = 0,

        /// <summary>
        /// XmlEnum names may contain spaces and hyphens that identifiers cannot, so XML carries the
        /// display text.
        /// </summary>
        [Description("HDBase-T Ext")]
        [XmlEnum(Name = "HDBase-T Ext")]
        HDBaseTExt = 1,

        [Description("Fiber Ext")]
        [XmlEnum(Name = "Fiber Ext")]
        FiberExt = 2,

        [Description("Over IP Ext")]
        [XmlEnum(Name = "Over IP Ext")]
        OverIPExt = 3,

        [Description("")]
        Undefined = 255
    }

    public enum EnumConnectionType
    {
        [Description("HDMI")]
        HDMI = 0,

        [Description("DVI")]
        DVI = 1,

        [Description("DP")]
        DP = 2,

        [Description("USB Type-C")]
        [XmlEnum(Name = "USB Type-C")]
        USBTypeC = 3,

        [Description("VGA")]
        VGA = 4,

        [Description("Mini DP")]
        [XmlEnum(Name = "Mini DP")]
        MiniDP = 5,

        [Description("USB only")]
        [XmlEnum(Name = "USB only")]
        USBOnly = 6,

        [Description("Not Used")]
        [XmlEnum(Name = "Not Used")]
        NotUsed = 7,

        [Description("")]
        Undefined = 255
    }

    /// <summary>
    /// Byte values don't follow cable length: 0.6m is 3, after 4.5m at 2.
    /// </summary>
    public enum EnumLength
    {
        [Description("1.8m")]
        [XmlEnum(Name = "1.8m")]
        M18 = 0,

        [Description("3.0m")]
        [XmlEnum(Name = "3.0m")]
        M30 = 1,

        [Description("4.5m")]
        [XmlEnum(Name = "4.5m")]
        M45 = 2,

        [Description("0.6m")]
        [XmlEnum(Name = "0.6m")]
        M06 = 3,

        [Description("N/A")]
        [XmlEnum(Name = "N/A")]
        NA = 4,

        [Description("")]
        Undefined = 255
    }

    public enum EnumUSBType
    {
        [Description("None")]
        None = 0,

        [Description("USB Type-A")]
        [XmlEnum(Name = "USB Type-A")]
        USBTypeA = 1,

        [Description("USB Type-C")]
        [XmlEnum(Name = "USB Type-C")]
        USBTypeC = 2,

        [Description("")]
        Undefined = 255
    }

    /// <summary>
    /// Values 0 to 3 name known vendors. No member has XmlEnum, so XML carries the identifiers.
    /// </summary>
    public enum EnumVendor
    {
        [Description("Quavazo")]
        Quavazo = 0,

        [Description("Altaria")]
        Altaria = 1,

        [Description("LANNELIA")]
        LANNELIA = 2,

        [Description("Adder")]
        Adderr = 3,

        [Description("")]
        Undefined = 255
    }

    /// <summary>
    /// No and Yes map to 0 and 1 and have no Description; only Undefined, at 255, has one.
    /// </summary>
    public enum EnumNoYes
    {
        No = 0,
        Yes = 1,

        [Description("")]
        Undefined = 255
    }
}
