/*
 * Defines the protobuf-net message contracts for a mail feature. Each class maps its properties to
 * numbered wire fields, and every class keeps an extension slot so that fields with numbers not
 * declared here are kept while reading. tagMailInfo is not sent on its own in this file. It
 * travels as the repeated mailList entries of S2CMailNtf, and the client can echo its iMailId in
 * C2SReadMailReq. The two acknowledgement classes and the two single-field requests each carry one
 * required integer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace RPC_Protocol 
{
    [Serializable, ProtoContract(Name = @"tagMailInfo")]
    public partial class tagMailInfo : IExtensible
    {
        /// <summary>
        /// Field number 1 on the wire, so its value is the first thing written for each mail entry.
        /// </summary>
        private int _iMailId;
        /// <summary>
        /// Read or unread state as a number whose values the server defines.
        /// </summary>
        private int _iState;
        /// <summary>
        /// Set to a non-null value before serializing, since field 3 is marked required.
        /// </summary>
        private string _strTitle;
        private string _strText;
        /// <summary>
        /// iType, iParam1 and iParam2 travel as one set; the meaning of the params depends on
        /// iType.
        /// </summary>
        private int _iType;
        /// <summary>
        /// Meaning comes only from iType. This class stores the number and does not check it.
        /// </summary>
        private int _iParam1;
        private int _iParam2;
        /// <summary>
        /// Starts null. Extensible.GetExtensionObject creates it on demand to hold unknown fields
        /// met while reading, so they can be written back out.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Identifier used later in C2SReadMailReq to pick this mail.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"iMailId", DataFormat = DataFormat.TwosComplement)]
        public int iMailId
        {
            get { return _iMailId; }
            set { _iMailId = value; }
        }

        /// <summary>
        /// TwosComplement writes the int as a plain varint. A state of 1 takes one byte, but a
        /// negative value such as -1 takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"iState", DataFormat = DataFormat.TwosComplement)]
        public int iState
        {
            get { return _iState; }
            set { _iState = value; }
        }

        /// <summary>
        /// Required strings; an empty string is written, a null one cannot be.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"strTitle", DataFormat = DataFormat.Default)]
        public string strTitle
        {
            get { return _strTitle; }
            set { _strTitle = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"strText", DataFormat = DataFormat.Default)]
        public string strText
        {
            get { return _strText; }
            set { _strText = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"iType", DataFormat = DataFormat.TwosComplement)]
        public int iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"iParam1", DataFormat = DataFormat.TwosComplement)]
        public int iParam1
        {
            get { return _iParam1; }
            set { _iParam1 = value; }
        }

        [ProtoMember(7, IsRequired = true, Name = @"iParam2", DataFormat = DataFormat.TwosComplement)]
        public int iParam2
        {
            get { return _iParam2; }
            set { _iParam2 = value; }
        }

        #region IExtensible 成员

        /// <summary>
        /// Explicit interface member, so it is reached only through IExtensible. With
        /// createIfMissing false it can return null when no unknown fields were seen.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }


    [Serializable, ProtoContract(Name = @"C2SSendMailReq")]
    public partial class C2SSendMailReq : IExtensible
    {
        /// <summary>
        /// The field numbers here are shifted from tagMailInfo because the target name takes number
        /// 1 and there is no id or state. For example, iType is 5 in tagMailInfo but 4 here, so the
        /// two contracts cannot be read as each other.
        /// </summary>
        private string _strTagetName;
        private string _strTile;
        private string _strText;
        private int _iType;
        private int _iParam1;
        private int _iParam2;
        private IExtension extensionObject;

        /// <summary>
        /// The wire name keeps this spelling; renaming it changes the field name in the contract.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"strTagetName", DataFormat = DataFormat.Default)]
        public string strTagetName
        {
            get { return _strTagetName; }
            set { _strTagetName = value; }
        }

        /// <summary>
        /// This spelling differs from strTitle in tagMailInfo; both are field 3 or 2 by number, and
        /// only the number matters on the wire.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"strTile", DataFormat = DataFormat.Default)]
        public string strTile
        {
            get { return _strTile; }
            set { _strTile = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"strText", DataFormat = DataFormat.Default)]
        public string strText
        {
            get { return _strText; }
            set { _strText = value; }
        }

        /// <summary>
        /// Same iType with iParam1 and iParam2 scheme as tagMailInfo.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"iType", DataFormat = DataFormat.TwosComplement)]
        public int iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        [ProtoMember(5, IsRequired = true, Name = @"iParam1", DataFormat = DataFormat.TwosComplement)]
        public int iParam1
        {
            get { return _iParam1; }
            set { _iParam1 = value; }
        }

        [ProtoMember(6, IsRequired = true, Name = @"iParam2", DataFormat = DataFormat.TwosComplement)]
        public int iParam2
        {
            get { return _iParam2; }
            set { _iParam2 = value; }
        }

        #region IExtensible 成员

        /// <summary>
        /// Same lazy extension-slot pattern as in tagMailInfo; extensionObject stays null until
        /// something asks for it to be created.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"S2CSendMailAck")]
    public partial class S2CSendMailAck : IExtensible
    {
        private int _iResult;
        private IExtension extensionObject;

        /// <summary>
        /// IsRequired makes the value go on the wire even when it is 0, so a reader can tell a zero
        /// result from an absent one. What each number means is not defined in this class.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"iResult", DataFormat = DataFormat.TwosComplement)]
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }


    [Serializable, ProtoContract(Name = @"C2SReadMailReq")]
    public partial class C2SReadMailReq : IExtensible
    {
        /// <summary>
        /// Only the mail id is sent, as field 1; nothing here checks that it matches an id the
        /// client received.
        /// </summary>
        private int _iMailId;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iMailId", DataFormat = DataFormat.TwosComplement)]
        public int iMailId
        {
            get { return _iMailId; }
            set { _iMailId = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }


    [Serializable, ProtoContract(Name = @"S2CReadMailAck")]
    public partial class S2CReadMailAck : IExtensible
    {
        private int _iResult;
        private IExtension extensionObject;

        /// <summary>
        /// Encoded like S2CSendMailAck.iResult: a required varint field 1, so negative codes cost
        /// ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"iResult", DataFormat = DataFormat.TwosComplement)]
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }


    [Serializable, ProtoContract(Name = @"C2SMailReq")]
    public partial class C2SMailReq : IExtensible
    {
        private int _iPageIndex;
        private IExtension extensionObject;

        /// <summary>
        /// Sent as given with no range check. A page index of 0 is still written because the field
        /// is required.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"iPageIndex", DataFormat = DataFormat.TwosComplement)]
        public int iPageIndex
        {
            get { return _iPageIndex; }
            set { _iPageIndex = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }

    [Serializable, ProtoContract(Name = @"S2CMailNtf")]
    public partial class S2CMailNtf : IExtensible
    {
        /// <summary>
        /// Created with the object and never replaced. Deserializing adds decoded entries into this
        /// same list, so code that keeps a reference to it sees them, and an empty message leaves
        /// it empty rather than null.
        /// </summary>
        private readonly List<RPC_Protocol.tagMailInfo> _mailList = new List<RPC_Protocol.tagMailInfo>();
        private IExtension extensionObject;

        /// <summary>
        /// A repeated field: each mail is written as a separate length-delimited field 1 entry.
        /// With zero mails nothing is written at all, which is why this member has no IsRequired.
        /// </summary>
        [ProtoMember(1, Name = @"mailList", DataFormat = DataFormat.Default)]
        public List<RPC_Protocol.tagMailInfo> mailList
        {
            // There is no setter, so callers fill or clear the list in place instead of assigning
            // a new one.
            get { return _mailList; }
        }

        #region IExtensible 成员

        /// <summary>
        /// Last of the identical extension hooks. Copying a message class means copying this method
        /// and its extensionObject field.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
}
