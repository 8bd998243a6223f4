/*
 * Collects small shared declarations: enums for condition tokens and operators, filter results,
 * console colours and several options; interfaces for layouts and for opening file appenders; a
 * typed dictionary of MethodInfo values; a configuration exception; three COM class declarations
 * whose methods are carried out by a COM object; and Resourcer, which reads embedded manifest
 * resources. Resourcer fixes one assembly in its constructor and keeps it in asm. Each loading
 * method then resolves a short resource name through GetResourceFullName, throws if nothing
 * matches, and opens the manifest stream. The load methods differ only in what they build from
 * that stream and in who closes it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml;

namespace NLog.Conditions
{
    internal enum ConditionRelationalOperator
    {
        Equal,
        NotEqual,
        Less,
        Greater,
        LessOrEqual,
        GreaterOrEqual
    }

    /// <summary>
    /// FirstPunct and LastPunct sit directly before LT and directly after Or, so the punctuation
    /// tokens take consecutive values strictly between them; inserting or reordering members here
    /// shifts that range.
    /// </summary>
    internal enum ConditionTokenType
    {
        EOF,
        BOF,
        Number,
        String,
        Keyword,
        Whitespace,
        FirstPunct,
        LT,
        GT,
        LE,
        GE,
        EQ,
        NE,
        LeftParen,
        RightParen,
        Dot,
        Comma,
        Not,
        And,
        Or,
        LastPunct,
        Invalid
    }
}

namespace NLog
{
    /// <summary>
    /// Members take the values 0 to 4 in declaration order, Neutral being 0 and so the default
    /// value of the enum.
    /// </summary>
    public enum FilterResult
    {
        Neutral,
        Log,
        Ignore,
        LogFinal,
        IgnoreFinal
    }

    public interface ILayout
    {
        string GetFormattedMessage(LogEventInfo logEvent);
        int NeedsStackTrace();
        bool IsVolatile();

        void Precalculate(LogEventInfo logEvent);

        void Initialize();
        void Close();

        void PopulateLayouts(LayoutCollection layouts);
    }

    public interface ILayoutWithHeaderAndFooter
    {
        ILayout Layout { get; set; }
        ILayout Header { get; set; }
        ILayout Footer { get; set; }
    }

    public delegate void LoggerReconfiguredDelegate(Logger logger);

    public delegate void LoggingConfigurationChanged(NLog.Config.LoggingConfiguration oldConfig, NLog.Config.LoggingConfiguration newConfig);

    public delegate void LoggingConfigurationReloaded(bool succeeded, Exception ex);

    /// <summary>
    /// Declares no members of its own, so items are stored and read only through the IList that
    /// CollectionBase exposes.
    /// </summary>
    public class LayoutCollection : CollectionBase
    {
    }
}

namespace NLog.Internal
{
    /// <summary>
    /// Typed wrapper over DictionaryBase, whose Dictionary property is backed by a Hashtable; the
    /// members here only cast keys and values to string and MethodInfo. A null key is rejected by
    /// the Hashtable with ArgumentNullException.
    /// </summary>
    internal class MethodInfoDictionary : DictionaryBase
    {

        public MethodInfoDictionary()
        { }

        /// <summary>
        /// Reading a missing key gets null from the Hashtable, so the cast yields null rather than
        /// throwing; setting a key adds it or replaces its current value.
        /// </summary>
        public virtual MethodInfo this[string key]
        {
            get
            {
                return (MethodInfo)Dictionary[key];
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        /// <summary>
        /// Unlike the indexer setter, Add throws ArgumentException when the key is already present.
        /// </summary>
        public virtual void Add(string key, MethodInfo value)
        {
            Dictionary.Add(key, value);
        }

        public virtual bool Contains(string key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Does the same lookup as Contains; both names are kept for callers.
        /// </summary>
        public virtual bool ContainsKey(string key)
        {
            return Dictionary.Contains(key);
        }

        /// <summary>
        /// Linear scan over all values using reference equality. The casts to object force identity
        /// comparison, so a different MethodInfo instance describing the same method is not found.
        /// </summary>
        public virtual bool ContainsValue(MethodInfo value)
        {
            var enumerator = Dictionary.Values.GetEnumerator();
            MethodInfo o;
            while (enumerator.MoveNext())
            {
                o = (MethodInfo)enumerator.Current;
                if ((object)o == (object)value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removing a key that is not present leaves the dictionary unchanged and does not throw.
        /// </summary>
        public virtual void Remove(string key)
        {
            Dictionary.Remove(key);
        }

        public virtual System.Collections.ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }

        public virtual System.Collections.ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }
    }
}

namespace NLog.Internal.FileAppenders
{
    internal abstract class BaseFileAppender
    {
    }

    internal interface ICreateFileParameters
    {
        int ConcurrentWriteAttemptDelay { get; }
        int ConcurrentWriteAttempts { get; }
        bool ConcurrentWrites { get; }
        bool CreateDirs { get; }
        bool EnableFileDelete { get; }
        int BufferSize { get; }
        NLog.Internal.Win32.Win32FileAttributes FileAttributes { get; }
    }

    internal interface IFileAppenderFactory
    {
        BaseFileAppender Open(string fileName, ICreateFileParameters parameters);
    }
}

namespace NLog.Internal.Win32
{
    /// <summary>
    /// Each member is a single bit, so values combine with the bitwise OR operator.
    /// </summary>
    [Flags()]
    public enum Win32FileAttributes
    {
        Readonly = 1,
        Hidden = 2,
        System = 4,
        Archive = 32,
        Device = 64,
        Normal = 128,
        Temporary = 256,
        SparseFile = 512,
        ReparsePoint = 1024,
        Compressed = 2048,
        NotContentIndexed = 8192,
        Encrypted = 16384,
        /// <summary>
        /// 0x80000000 exceeds int.MaxValue, so unchecked wraps it to -2147483648, the sign bit of
        /// the int that underlies this enum.
        /// </summary>
        WriteThrough = unchecked((int)0x80000000),
        NoBuffering = 536870912,
        DeleteOnClose = 67108864,
        PosixSemantics = 16777216
    }
}

namespace NLog.LayoutRenderers
{
    public enum StackTraceFormat
    {
        Raw,
        Flat,
        DetailedFlat
    }
}

namespace NLog.Layouts
{
    public enum CsvQuotingMode
    {
        All,
        Nothing,
        Auto,
    }
}

namespace NLog.Targets.Wrappers
{
    public enum AsyncTargetWrapperOverflowAction
    {
        Grow,
        Discard,
        Block,
    }
}

namespace NLog.Win32.Targets
{
    public enum ConsoleOutputColor
    {
        Black,
        DarkBlue,
        DarkGreen,
        DarkCyan,
        DarkRed,
        DarkMagenta,
        DarkYellow,
        Gray,
        DarkGray,
        Blue,
        Green,
        Cyan,
        Red,
        Magenta,
        Yellow,
        White,
        NoChange
    }
}

namespace NLog.Config
{
    public enum RuntimeFramework
    {
        Any,
        DotNetCompactFramework,
        DotNetFramework,
        Mono,
        Unknown,
    }

    /// <summary>
    /// The protected SerializationInfo constructor, together with [Serializable], lets the
    /// exception be serialized and rebuilt.
    /// </summary>
    [Serializable]
    public class NLogConfigurationException : ApplicationException
    {

        public NLogConfigurationException() : base()
        {
        }

        public NLogConfigurationException(string desc) : base(desc)
        {
        }

        public NLogConfigurationException(string desc, Exception inner) : base(desc, inner)
        {
        }

        protected NLogConfigurationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }

    public enum RuntimeOS
    {
        Any,
        Unix,
        WindowsCE,
        Windows,
        WindowsNT,
        Unknown,
    }
}

namespace CymeLix
{
    /// <summary>
    /// ComImport with this Guid makes new create the COM object registered under that class id.
    /// ClassInterfaceType.None means no class interface is generated, so calls reach the object
    /// through the interfaces listed. The extern InternalCall methods have no managed body; the
    /// runtime forwards each one to the COM object, and the DispId gives its dispatch number.
    /// </summary>
    [ComImport]
    [Guid("9F39C0AE-979D-4BFC-890D-4BDF6FD7BDE1")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DDLiveApiClass : IDDLiveApi, DDLiveApi
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void EnableDolbyDigitalLive([In] int fEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void GetDolbyDigitalLive(out int pfEnable);
    }

    /// <summary>
    /// Follows the same COM pattern as DDLiveApiClass. Each Is...Changed method takes a
    /// _tagpropertykey by value and returns its result through an out parameter, except
    /// IsNatureBassBoostChanged, which uses ref.
    /// </summary>
    [ComImport]
    [Guid("9914A841-B21A-489C-949C-89306F33BF9A")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DSpruseApiClass : IDSpruseApi, DSpruseApi
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern uint GetPceeSku();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void EnableSoundSpaceExpander([In] int bEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern int GetSoundSpaceExpander();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void EnableNatureBass([In] int bEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        public virtual extern int GetNatureBass();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern void EnableDolbyHeadphone([In] int bEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        public virtual extern int GetDolbyHeadphone();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        public virtual extern void EnablePrologicIIx([In] int bEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        public virtual extern int GetPrologicIIx();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        public virtual extern void SetCenterWidth([In] uint dwCenterWidth);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        public virtual extern uint GetCenterWidth();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        public virtual extern void SetDimension([In] uint dwDimension);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        public virtual extern uint GetDimension();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        public virtual extern void SetNatureBassBoost([In] uint nBoost);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        public virtual extern uint GetNatureBassBoost();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        public virtual extern void IsEnableSoundSpaceExpanderChanged([In] _tagpropertykey key, out int pbEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(18)]
        public virtual extern void IsEnableNatureBassChanged([In] _tagpropertykey key, out int pbEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(19)]
        public virtual extern void IsEnableDolbyHeadphoneChanged([In] _tagpropertykey key, out int pbEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(20)]
        public virtual extern void IsEnablePrologicIIxChanged([In] _tagpropertykey key, out int pbEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(21)]
        public virtual extern void IsCenterWidthChanged([In] _tagpropertykey key, out uint pdwCenterWidth);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(22)]
        public virtual extern void IsDimensionChanged([In] _tagpropertykey key, out uint pdwDimension);
        /// <summary>
        /// Because pnBoost is ref rather than out, C# requires the caller to assign it before the
        /// call, and its value is passed in as well as read back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(23)]
        public virtual extern void IsNatureBassBoostChanged([In] _tagpropertykey key, ref uint pnBoost);
    }

    /// <summary>
    /// Another COM class declared with the same attribute pattern as the two above, bound to its
    /// own Guid.
    /// </summary>
    [ComImport]
    [Guid("30543F69-1213-4284-9D0A-5CE5F71A82CD")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class DhtApiClass : IDhtApi, DhtApi
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Initialize([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void EnableDolbyHomeTheater([In] int fEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void GetDolbyHomeTheater(out int pfEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern void EnableDolbyDigitalLive([In] int fEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void GetDolbyDigitalLive(out int pfEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        public virtual extern void GetHeadphoneMode(out int pfHeadphoneMode);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern void IsEnableDolbyHomeTheaterChanged([In] _tagpropertykey key, out int pfEnabled);
    }
}

namespace ResourceManager.OneKeyTheaterImage
{
    public enum LoadMethod
    {
        FromCallingCode,
        FromCurrentCode
    }

    /// <summary>
    /// Loads embedded resources from the one assembly chosen at construction. Callers pass a short
    /// name such as "logo.png" rather than the full manifest name.
    /// </summary>
    public class Resourcer
    {

        /// <summary>
        /// Assigned only in the constructors and read by every lookup, so one instance always reads
        /// from the same assembly.
        /// </summary>
        private Assembly asm;

        /// <summary>
        /// File.Exists returns false for a null or empty path and when the file cannot be accessed,
        /// so all of these end in the same plain Exception. Assembly.LoadFrom then loads the file
        /// into the load-from context.
        /// </summary>
        public Resourcer(string containerFile)
        {
            if (!File.Exists(containerFile))
            {
                throw new Exception("Specified file does not exist");
            }

            asm = Assembly.LoadFrom(containerFile);
        }

        /// <summary>
        /// FromCurrentCode picks the assembly that contains Resourcer itself. Any other value picks
        /// the assembly of the method that called this constructor.
        /// </summary>
        public Resourcer(LoadMethod loadMethod )
        {
            if (loadMethod == LoadMethod.FromCurrentCode )
            {
                asm = Assembly.GetExecutingAssembly();
            }
            else
            {
                asm = Assembly.GetCallingAssembly();
            }
        }

        /// <summary>
        /// Takes the assembly that defines the given type; Assembly.GetAssembly throws
        /// ArgumentNullException for a null type.
        /// </summary>
        public Resourcer( Type containedClass ) 
        {
            asm = Assembly.GetAssembly( containedClass );
        }

        /// <summary>
        /// The stream is deliberately left open, because Image.FromStream needs its source stream
        /// for as long as the Image is used; wrapping it in using would break later drawing or
        /// saving.
        /// </summary>
        public Image LoadImage(string imageFileName)
        {
            string strResName;
            Stream myStream;
            Image img;

            strResName = GetResourceFullName(imageFileName);
            if ( strResName == null)
            {
                throw new Exception("Can not find " + imageFileName + " resource in container file");
            }
            
            // The name came from GetManifestResourceNames, so the resource exists and the stream
            // is not null.
            myStream = asm.GetManifestResourceStream(strResName );
            img = Image.FromStream(myStream);
            return img;

        }

        public Icon LoadIcon(string iconFileName)
        {
            string strResName;
            Stream myStream;
            Icon myIcon;

            strResName = GetResourceFullName(iconFileName);
            if ( strResName == null)
            {
                throw new Exception("Can not find " + iconFileName + " resource in container file");
            }
            
            // Icon copies the data, so the stream can be closed at once.
            using (myStream = asm.GetManifestResourceStream(strResName ))
            {
                myIcon = new Icon(myStream);
            }
            return myIcon;
        }

        /// <summary>
        /// The whole document is parsed by Load before the using block disposes the stream. A
        /// resource that is not well-formed XML makes Load throw XmlException.
        /// </summary>
        public XmlDocument LoadXML(string xmlFileName)
        {
            string strResName;
            Stream myStream;
            XmlDocument myDoc;

            strResName = GetResourceFullName(xmlFileName);
            if ( strResName == null)
            {
                throw new Exception("Can not find " + xmlFileName + " resource in container file");
            }
            
            using (myStream = asm.GetManifestResourceStream(strResName ))
            {
                myDoc = new XmlDocument();
                myDoc.Load(myStream);
            }
            return myDoc;
        }

        /// <summary>
        /// Returns an open stream that the caller owns and must dispose.
        /// </summary>
        public Stream GetResourceStream( string resourceFileName ) 
        {
            string strResName;
            Stream myStream;

            strResName = GetResourceFullName(resourceFileName);
            if ( strResName == null)
            {
                throw new Exception("Can not find " + resourceFileName + " resource in container file");
            }

            myStream = asm.GetManifestResourceStream( strResName );
            return myStream;
        }

        public void ExtractAndSaveToFile( string resourceFileName )
        {
            // The output file takes the resource name as its path, relative to the current working
            // directory.
            ExtractAndSaveToFile( resourceFileName , resourceFileName );
        }

        /// <summary>
        /// FileMode.Create replaces an existing destination file. A destination whose directory
        /// does not exist makes the FileStream constructor throw DirectoryNotFoundException.
        /// </summary>
        public void ExtractAndSaveToFile( string resourceFileName , string destinationFileName )
        {
            string strResName;
            Stream myStream;
            FileStream myOutput;
            int bufferLength;
            byte[] buffer;
            int numBytes;

            strResName = GetResourceFullName(resourceFileName);
            if ( strResName == null)
            {
                throw new Exception("Can not find " + resourceFileName + " resource in container file");
            }
            
            using (myStream = asm.GetManifestResourceStream( strResName ))
            using (myOutput = new FileStream ( destinationFileName , FileMode.Create))
            {
                // The copy runs in 1024-byte chunks. A 2500-byte resource reads 1024, 1024 and 452
                // bytes and then 0, and the last Write of 0 bytes adds nothing.
                bufferLength = 1024;		
                buffer = new byte[bufferLength];	
                do
                {
                    // Read may return fewer bytes than requested before the end, so only numBytes,
                    // not bufferLength, is written each time.
                    numBytes = myStream.Read(buffer, 0, bufferLength);
                    myOutput.Write(buffer, 0, numBytes);
                }
                while (numBytes != 0);	// Stream.Read returns 0 when all bytes have been read
                myOutput.Close();
            }
        }

        /// <summary>
        /// Returns the first manifest name in the order GetManifestResourceNames lists them, or
        /// null when none matches. An exact match does not outrank an earlier suffix match, so with
        /// both "Logo.png" and "App.Logo.png" present the one listed first wins. Matching is
        /// case-sensitive.
        /// </summary>
        private string GetResourceFullName(string resName)
        {
            string strRet;

            strRet = null;
	
            foreach (string myName in asm.GetManifestResourceNames())
            {
                // The manifest name must be the given name or end with "." and the given name, so
                // "logo.png" matches "App.logo.png" but not "App.biglogo.png". The comparison uses
                // the current culture, not ordinal comparison.
                if ( myName == resName || myName.EndsWith ( "." + resName) )
                {
                    strRet = myName;
                    break;
                }
            }
           return strRet;
        }

    }

    
}
