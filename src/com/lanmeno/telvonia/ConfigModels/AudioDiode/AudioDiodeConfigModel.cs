namespace com.lanmeno.telvonia.ConfigModels.AudioDiode
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Audio Diode Configuration Model
    ///
    /// </summary>
    [Serializable]
    public class AudioDiodeConfigModel : ConfigModel
    {
        public enum EnumInterfaceType
        {
            Unspecified,

            USB,

            Analog,
        }

        public enum EnumOpMode
        {
            Normal,

            Sessions3
        }

        #region Members

        /// <summary>
        /// Trailing zero bytes appended after Volume in Serialize and skipped by Deserialize.
        /// </summary>
        private const int ReservedLength = 2;
        #endregion

        #region Properties
        /// <summary>
        /// Excluded from XML. Not read or written by Serialize or Deserialize.
        /// </summary>
        [XmlIgnore]
        public byte ConfigType { get; set; }

        [XmlIgnore]
        public byte ConfigSize { get; set; }

        /// <summary>
        /// Speaker Open Time
        /// </summary>
        [XmlElement("OpenTime")]
        public ushort T { get; set; } = 600;

        /// <summary>
        /// Speaker Quite Time
        /// </summary>
        [XmlElement("QuiteTime")]
        public ushort Qt { get; set; } = 60;

        /// <summary>
        /// Speaker Warning Time
        /// </summary>
        [XmlElement("WarnTime")]
        public ushort Wt { get; set; } = 60;

        /// <summary>
        /// Mic Open Time
        /// </summary>
        [XmlElement("OpenMicTime")]
        public ushort T1 { get; set; } = 600;

        /// <summary>
        /// Mic Quit Time
        /// </summary>
        [XmlElement("MicQuiteTime")]
        public ushort Qt1 { get; set; } = 60;

        /// <summary>
        /// Mic Warning Time
        /// </summary>
        [XmlElement("MicWarnTime")]
        public ushort Wt1 { get; set; } = 60;

        /// <summary>
        /// Speaker Warning Extension
        /// </summary>
        [XmlElement("WarnTimeExAllowed")]
        public byte N { get; set; } = 4;

        /// <summary>
        /// Mic Warning Extension
        /// </summary>
        [XmlElement("MicWarnTimeExAllowed")]
        public byte N1 { get; set; } = 4;

        [XmlElement("InputInterface")]
        public EnumInterfaceType InputIf { get; set; }

        [XmlElement("OutputInterface")]
        public EnumInterfaceType OutputIf { get; set; }

        public bool MicSupport { get; set; }

        [XmlElement("Mic2SpeakerLink")]
        public bool M2S { get; set; }

        [XmlElement("MicSafetyTrigger")]
        public byte MST { get; set; } = 3;

        [XmlElement("SkypeRingForwarding")]
        public bool SRF { get; set; }

        [XmlElement("SpeakerAlwaysOn")]
        public bool SAO { get; set; }

        public EnumOpMode OpMode { get; set; }

        [XmlElement("SpeakerSafetyTrigger")]
        public byte SST { get; set; }

        [XmlElement("WarningVolume")]
        public byte Volume { get; set; }

        /// <summary>
        /// Fixed size constant for this record. Keep it in step with any change to the serialized
        /// fields.
        /// </summary>
        public const int SizeOf = 28;

        #endregion

        /// <param name="r"></param>
        public override void Deserialize(BinaryReader r)
        {
            // Skip the 4-byte header that Serialize writes before the base part.
            r.ReadBytes(4);
            base.Deserialize(r);
            // These three bytes match InputIf, OutputIf and MicSupport in Serialize.
            InputIf = (EnumInterfaceType)r.ReadByte();
            OutputIf = (EnumInterfaceType)r.ReadByte();
            MicSupport = r.ReadByte() != 0;
            // Each ushort is read little-endian, in the same order Serialize writes the timing
            // fields.
            T = r.ReadUInt16();
            Qt = r.ReadUInt16();
            Wt = r.ReadUInt16();
            T1 = r.ReadUInt16();
            Qt1 = r.ReadUInt16();
            Wt1 = r.ReadUInt16();
            N = r.ReadByte();
            N1 = r.ReadByte();
            // Any nonzero byte reads as true. Serialize always writes 1 or 0.
            M2S = r.ReadByte() != 0;
            MST = r.ReadByte();
            SRF = r.ReadByte() != 0;
            SAO = r.ReadByte() != 0;
            // Cast without a range check, so a byte outside Normal and Sessions3 gives an unnamed
            // enum value.
            OpMode = (EnumOpMode)r.ReadByte();
            SST = r.ReadByte();
            Volume = r.ReadByte();
            // Skip the padding after Volume, so the reader ends after the whole section.
            r.ReadBytes(ReservedLength);
        }

        /// <param name="w"></param>
        public override void Serialize(BinaryWriter w)
        {
            // Header of 4 bytes before the base data: marker byte, length byte, then 0x1234
            // written little-endian. Deserialize skips them.
            w.Write((byte)0xAA);
            w.Write((byte)32);// Length of Audio Config Section
            w.Write((ushort)0x1234);// Reserved, must be "0x1234"
            
            base.Serialize(w);
            w.Write((byte)InputIf);
            w.Write((byte)OutputIf);
            // Bools are written as exactly 1 or 0.
            w.Write(MicSupport? (byte)1:(byte)0);
            w.Write(T);
            w.Write(Qt);
            w.Write(Wt);

            w.Write(T1);
            w.Write(Qt1);
            w.Write(Wt1);

            w.Write(N);
            w.Write(N1);
            w.Write(M2S ? (byte)1 : (byte)0);
            w.Write(MST);
            w.Write(SRF ? (byte)1 : (byte)0);
            w.Write(SAO ? (byte)1 : (byte)0);
            w.Write((byte)OpMode);
            w.Write(SST);
            w.Write(Volume);
            // Two zero padding bytes after Volume.
            w.Write(new byte[ReservedLength] { 0, 0 });
        }
    }
}
