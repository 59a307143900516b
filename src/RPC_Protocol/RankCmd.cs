/*
 * Defines the protobuf-net messages for a rank query. C2SRankReq carries a single required
 * iPageIndex, and S2CRankAck replies with a repeated list of tagRankInfo entries, each holding an
 * id, level, rank number, score and name. The list entries are nested messages under tag 1, and
 * every class keeps its own store for unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace RPC_Protocol 
{
    [Serializable, ProtoContract(Name = @"tagRankInfo")]
    public partial class tagRankInfo : IExtensible
    {
        /// <summary>
        /// iUUID is a long, the same width as tagPlayerInfo.iUUId, so the two compare directly. The
        /// property names differ in capitalisation, which has no effect on the wire.
        /// </summary>
        private long _iUUID;
        private int _iLevel;
        private int _iRankNum;
        private int _iScore;
        private string _strName;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iUUID", DataFormat = DataFormat.TwosComplement)]
        public long iUUID
        {
            get { return _iUUID; }
            set { _iUUID = value; }
        }


        [ProtoMember(2, IsRequired = true, Name = @"iLevel", DataFormat = DataFormat.TwosComplement)]
        public int iLevel
        {
            get { return _iLevel; }
            set { _iLevel = value; }
        }


        [ProtoMember(3, IsRequired = true, Name = @"iRankNum", DataFormat = DataFormat.TwosComplement)]
        public int iRankNum
        {
            get { return _iRankNum; }
            set { _iRankNum = value; }
        }


        [ProtoMember(4, IsRequired = true, Name = @"iScore", DataFormat = DataFormat.TwosComplement)]
        public int iScore
        {
            get { return _iScore; }
            set { _iScore = value; }
        }


        [ProtoMember(5, IsRequired = true, Name = @"strName", DataFormat = DataFormat.Default)]
        public string strName
        {
            get { return _strName; }
            set { _strName = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }



    [Serializable, ProtoContract(Name = @"C2SRankReq")]
    public partial class C2SRankReq : IExtensible
    {
        /// <summary>
        /// The only field, and a required one, so 0 is still written. Nothing here bounds the index
        /// or fixes whether counting starts at 0 or 1.
        /// </summary>
        private int _iPageIndex;
        private IExtension extensionObject;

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


    [Serializable, ProtoContract(Name = @"S2CRankAck")]
    public partial class S2CRankAck : IExtensible
    {
        /// <summary>
        /// Read-only and created up front, so rankList is never null. Deserializing appends to it,
        /// and an empty list encodes to a message with no fields.
        /// </summary>
        private readonly List<RPC_Protocol.tagRankInfo> _rankList = new List<RPC_Protocol.tagRankInfo>();
        
        private IExtension extensionObject;

        [ProtoMember(1, Name = @"rankList", DataFormat = DataFormat.Default)]
        public List<RPC_Protocol.tagRankInfo> rankList
        {
            get { return _rankList; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
