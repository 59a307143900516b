/*
 * Defines the protobuf-net request and reply for a mall purchase. C2SMallBuyReq carries four
 * required int fields, and S2CMallBuyAck returns a single required iResult. Both keep a
 * per-instance extension store, so unrecognised fields survive being decoded and encoded again.
 */
using System;
using ProtoBuf;

namespace RPC_Protocol 
{
    [Serializable, ProtoContract(Name = @"C2SMallBuyReq")]
    public partial class C2SMallBuyReq : IExtensible
    {
        /// <summary>
        /// All four fields are required and encoded as plain varints. Each is written even when it
        /// is 0, and a negative value takes ten bytes on the wire.
        /// </summary>
        private int _iPayType;
        private int _iPayNum;
        private int _iItemId;
        private int _iCount;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iPayType", DataFormat = DataFormat.TwosComplement)]
        public int iPayType
        {
            get { return _iPayType; }
            set { _iPayType = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"iPayNum", DataFormat = DataFormat.TwosComplement)]
        public int iPayNum
        {
            get { return _iPayNum; }
            set { _iPayNum = value; }
        }

        [ProtoMember(3, IsRequired = true, Name = @"iItemId", DataFormat = DataFormat.TwosComplement)]
        public int iItemId
        {
            get { return _iItemId; }
            set { _iItemId = value; }
        }

        [ProtoMember(4, IsRequired = true, Name = @"iCount", DataFormat = DataFormat.TwosComplement)]
        public int iCount
        {
            get { return _iCount; }
            set { _iCount = value; }
        }

        #region IExtensible 成员

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }

    [Serializable, ProtoContract(Name = @"S2CMallBuyAck")]
    public partial class S2CMallBuyAck : IExtensible
    {
        /// <summary>
        /// The only field of the reply. Because it is required, it appears in every encoded
        /// S2CMallBuyAck, including when its value is 0.
        /// </summary>
        private int _iResult;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = @"iResult", DataFormat = DataFormat.TwosComplement)]
        public int iResult
        {
            get { return _iResult; }
            set { _iResult = value; }
        }

        #region IExtensible 成员

        /// <summary>
        /// Creates or returns the store that holds fields this contract does not declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        #endregion
    }
}
