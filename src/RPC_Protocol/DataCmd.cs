/*
 * Defines the protobuf-net messages that the client and server exchange about a player.
 * C2S-prefixed classes carry requests, S2C-prefixed classes carry replies and notifications, and
 * tagPlayerInfo and tagItemInfo travel nested inside the login and create-role replies. Each class
 * pairs private backing fields with properties marked by ProtoMember. The tag numbers on those
 * properties, not the property names, identify fields on the wire, so renaming a property is
 * harmless but renumbering one breaks the other side. Every class implements IExtensible so that
 * fields this code does not recognise are kept and written back out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace RPC_Protocol 
{
    [Serializable, ProtoContract(Name = @"tagPlayerInfo")]
    public partial class tagPlayerInfo : IExtensible
    {
        /// <summary>
        /// Backing fields for the properties below. protobuf-net reads and writes through the
        /// ProtoMember properties, so these fields are reached only through those properties.
        /// </summary>
        private long _iUUId;
        private string _strCharName;
        private int _iLevel;
        private int _iExp;
        private long _iGMoney;
        private long _iMoney;
        private int _iScore;
        private int _iStrength;
        private string _strAchieve;
        private string _strCard;
        /// <summary>
        /// Storage for incoming fields whose tags match no ProtoMember. It stays null until
        /// Extensible.GetExtensionObject creates it on request.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// IsRequired = true makes protobuf-net write the value even when it equals the default, so
        /// an iUUId of 0 is still sent. TwosComplement writes a plain varint with no zigzag step,
        /// so a negative long still round-trips but takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"iUUId", DataFormat = DataFormat.TwosComplement)]
        public long iUUId
        {
            get { return _iUUId; }
            set { _iUUId = value; }
        }


        /// <summary>
        /// DataFormat.Default on a string gives a length-prefixed UTF-8 field under tag 2.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"strCharName", DataFormat = DataFormat.Default)]
        public string strCharName
        {
            get { return _strCharName; }
            set { _strCharName = value; }
        }


        [ProtoMember(3, IsRequired = true, Name = @"iLevel", DataFormat = DataFormat.TwosComplement)]
        public int iLevel
        {
            get { return _iLevel; }
            set { _iLevel = value; }
        }


        [ProtoMember(4, IsRequired = true, Name = @"iExp", DataFormat = DataFormat.TwosComplement)]
        public int iExp
        {
            get { return _iExp; }
            set { _iExp = value; }
        }


        /// <summary>
        /// iGMoney and iMoney are 64-bit here, but C2SRunEndReq sends iMoney as a 32-bit int.
        /// Copying a value above int.MaxValue from this message into that request overflows.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"iGMoney", DataFormat = DataFormat.TwosComplement)]
        public long iGMoney
        {
            get { return _iGMoney; }
            set { _iGMoney = value; }
        }


        [ProtoMember(6, IsRequired = true, Name = @"iMoney", DataFormat = DataFormat.TwosComplement)]
        public long iMoney
        {
            get { return _iMoney; }
            set { _iMoney = value; }
        }


        [ProtoMember(7, IsRequired = true, Name = @"iScore", DataFormat = DataFormat.TwosComplement)]
        public int iScore
        {
            get { return _iScore; }
            set { _iScore = value; }
        }


        [ProtoMember(8, IsRequired = true, Name = @"iStrength", DataFormat = DataFormat.TwosComplement)]
        public int iStrength
        {
            get { return _iStrength; }
            set { _iStrength = value; }
        }


        /// <summary>
        /// Properties with the same names and types, strAchieve and strCard, also appear in
        /// C2SModifyAchieveReq and C2SModifyCardReq. This layer treats both as opaque strings.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"strAchieve", DataFormat = DataFormat.Default)]
        public string strAchieve
        {
            get { return _strAchieve; }
            set { _strAchieve = value; }
        }


        [ProtoMember(10, IsRequired = true, Name = @"strCard", DataFormat = DataFormat.Default)]
        public string strCard
        {
            get { return _strCard; }
            set { _strCard = value; }
        }

        #region IExtensible 成员

        /// <summary>
        /// Explicit interface member that protobuf-net calls to reach the unknown-field store. When
        /// createIfMissing is false it returns the existing store or null. When it is true it
        /// allocates a store and writes it into extensionObject through the ref argument.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"tagItemInfo")]
    public partial class tagItemInfo : IExtensible
    {

        /// <summary>
        /// Pairs an item id with a count. S2CLoginAck.itemList carries a repeated list of these,
        /// each entry encoded as its own nested message.
        /// </summary>
        private int _iItemId;
        private int _iItemCount;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iItemId", DataFormat = DataFormat.TwosComplement)]
        public int iItemId
        {
            get { return _iItemId; }
            set { _iItemId = value; }
        }


        [ProtoMember(2, IsRequired = true, Name = @"iItemCount", DataFormat = DataFormat.TwosComplement)]
        public int iItemCount
        {
            get { return _iItemCount; }
            set { _iItemCount = value; }
        }

        #region IExtensible 成员

        /// <summary>
        /// Each message instance keeps its own extensionObject, so unknown fields are retained per
        /// object and not shared across instances.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    /// <summary>
    /// Ping命令
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2STickReq")]
    public partial class C2STickReq : IExtensible
    {
        /// <summary>
        /// The only payload of this request. Because it is required, it is written even when it is
        /// 0.
        /// </summary>
        private int _iHertBeat;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iHertBeat", DataFormat = DataFormat.TwosComplement)]
        public int iHertBeat
        {
            get { return _iHertBeat; }
            set { _iHertBeat = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    /// <summary>
    /// 登录协议
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SLoginReq")]
    public partial class C2SLoginReq : IExtensible
    {
        /// <summary>
        /// Three required length-delimited strings. Whatever the caller assigns is encoded exactly
        /// as set, because the message performs no checks of its own.
        /// </summary>
        private string _strAccount;
        private string _strPassword;
        private string _strPhoneType;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"strAccount", DataFormat = DataFormat.Default)]
        public string strAccount
        {
            get { return _strAccount; }
            set { _strAccount = value; }
        }


        [ProtoMember(2, IsRequired = true, Name = @"strPassword", DataFormat = DataFormat.Default)]
        public string strPassword
        {
            get { return _strPassword; }
            set { _strPassword = value; }
        }


        [ProtoMember(3, IsRequired = true, Name = @"strPhoneType", DataFormat = DataFormat.Default)]
        public string strPhoneType
        {
            get { return _strPhoneType; }
            set { _strPhoneType = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"S2CLoginAck")]
    public partial class S2CLoginAck : IExtensible
    {
        /// <summary>
        /// iResult is required while playerInfo is optional, so a reply that contains only iResult
        /// still decodes, with playerInfo left null.
        /// </summary>
        private int _iResult;
        private tagPlayerInfo _playerInfo;

        /// <summary>
        /// Read-only and created up front, so itemList is never null. protobuf-net fills a
        /// getter-only list by calling Add on it, which means deserializing into an instance that
        /// already holds entries appends to those entries.
        /// </summary>
        private readonly List<RPC_Protocol.tagItemInfo> _itemList = new List<RPC_Protocol.tagItemInfo>();

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iResult", DataFormat = DataFormat.TwosComplement)]
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }
            /// <summary>
            /// An optional field with a default of null is left off the wire when playerInfo is
            /// null, and the reader then gets null. Callers must therefore check it before use.
            /// </summary>
            [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"playerInfo", DataFormat = DataFormat.Default)]
        public tagPlayerInfo playerInfo
        {
            get { return _playerInfo; }
            set { _playerInfo = value; }
        }

        /// <summary>
        /// A repeated field, so IsRequired does not apply. An empty list writes nothing, and each
        /// tagItemInfo goes out as a separate length-delimited entry under tag 3.
        /// </summary>
        [ProtoMember(3, Name = @"itemList", DataFormat = DataFormat.Default)]
        public List<RPC_Protocol.tagItemInfo> itemList
        {
            get { return _itemList; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"C2SCreateRoleReq")]
    public partial class C2SCreateRoleReq : IExtensible
    {
        /// <summary>
        /// Both fields are required, so an iAvatarId of 0 is still written because default-value
        /// omission is switched off.
        /// </summary>
        private int _iAvatarId;
        private string _strCharName;
        private IExtension extensionObject;


        [ProtoMember(1, IsRequired = true, Name = @"iAvatarId", DataFormat = DataFormat.TwosComplement)]
        public int iAvatarId
        {
            get { return _iAvatarId; }
            set { _iAvatarId = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"strCharName", DataFormat = DataFormat.Default)]
        public string strCharName
        {
            get { return _strCharName; }
            set { _strCharName = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"S2CCreateRoleAck")]
    public partial class S2CCreateRoleAck : IExtensible
    {


        /// <summary>
        /// Uses the same tags 1 and 2 as S2CLoginAck, for the same types. The difference is that
        /// this reply has no item list.
        /// </summary>
        private int _iResult;
        private tagPlayerInfo _playerInfo;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iResult", DataFormat = DataFormat.TwosComplement)]
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }

        /// <summary>
        /// As in S2CLoginAck, a null playerInfo is omitted on write and read back as null.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name = @"playerInfo", DataFormat = DataFormat.Default)]
        public tagPlayerInfo playerInfo
        {
            get { return _playerInfo; }
            set { _playerInfo = value; }
        }    

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"C2SRunEndReq")]
    public partial class C2SRunEndReq : IExtensible
    {


        /// <summary>
        /// Tags 1 to 3 are required. Tags 4 to 6 are optional and carry default values, so a
        /// request that leaves level, exp and item untouched encodes only the first three fields.
        /// </summary>
        private int _iScore;
        private int _iMoney;
        private int _iStrength;
        /// <summary>
        /// The initializer must equal the DefaultValue on the property. protobuf-net skips writing
        /// a value equal to that default and leaves the field unset when reading it. For example,
        /// with an initializer of 5 and DefaultValue 0, a sent 0 would be omitted and the reader
        /// would see 5.
        /// </summary>
        private int _iLevel = default(int);
        private int _iExp = default(int);

		/// <summary>
		/// Starts as string.Empty to match DefaultValue(""), so an untouched strUseItem is omitted
		/// on write and reads back as an empty string, not null.
		/// </summary>
		private string _strUseItem = string.Empty;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iScore", DataFormat = DataFormat.TwosComplement)]
        public int iScore
        {
            get { return _iScore; }
            set { _iScore = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"iMoney", DataFormat = DataFormat.TwosComplement)]
        public int iMoney
        {
            get { return _iMoney; }
            set { _iMoney = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"iStrength", DataFormat = DataFormat.TwosComplement)]
        public int iStrength
        {
            get { return _iStrength; }
            set { _iStrength = value; }
        }
        
        /// <summary>
        /// With IsRequired false and DefaultValue 0, an iLevel of 0 is not written. The receiver
        /// then holds 0 from its initializer, so a sent 0 and an absent field look the same.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"iLevel", DataFormat = DataFormat.TwosComplement)]
        public int iLevel
        {
            get { return _iLevel; }
            set { _iLevel = value; }
        }

        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name = @"iExp", DataFormat = DataFormat.TwosComplement)]
        public int iExp
        {
            get { return _iExp; }
            set { _iExp = value; }
        }


        /// <summary>
        /// The DefaultValue must stay equal to the initializer of _strUseItem for the omission
        /// described on that field to hold.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name = @"strUseItem", DataFormat = DataFormat.Default)]
        public string strUseItem
        {
            get { return _strUseItem; }
            set { _strUseItem = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"C2SModifyCardReq")]
    public partial class C2SModifyCardReq : IExtensible
    {
       

        /// <summary>
        /// iType is a plain varint sent beside strCard. Nothing in this class limits its range.
        /// </summary>
        private int _iType;
        private string _strCard;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iType", DataFormat = DataFormat.TwosComplement)]
        public int iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"strCard", DataFormat = DataFormat.Default)]
        public string strCard
        {
            get { return _strCard; }
            set { _strCard = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"C2SModifyAchieveReq")]
    public partial class C2SModifyAchieveReq : IExtensible
    {

        /// <summary>
        /// Unlike strUseItem, this field has no initializer, so a new instance holds null until it
        /// is set.
        /// </summary>
        private string _strAchieve;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"strAchieve", DataFormat = DataFormat.Default)]
        public string strAchieve
        {
            get { return _strAchieve; }
            set { _strAchieve = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"S2CModifyAttributeNtf")]
    public partial class S2CModifyAttributeNtf : IExtensible
    {
        /// <summary>
        /// iParam is a long, so it can carry values as wide as the 64-bit iGMoney and iMoney of
        /// tagPlayerInfo as well as its int fields.
        /// </summary>
        private int _iType;
        private long _iParam;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iType", DataFormat = DataFormat.TwosComplement)]
        public int iType
        {
            get { return _iType; }
            set { _iType = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"iParam", DataFormat = DataFormat.TwosComplement)]
        public long iParam
        {
            get { return _iParam; }
            set { _iParam = value; }
        }

        #region IExtensible 成员

        /// <summary>
        /// Gives protobuf-net the per-instance store for unknown fields, creating it only when
        /// asked to.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

}
