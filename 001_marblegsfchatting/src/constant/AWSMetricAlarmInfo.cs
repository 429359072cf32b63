/*
 * Empty protobuf-net contract whose only state is the extension store, so unknown incoming fields
 * survive a read-then-write round trip intact.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace marble.gsf.constant {
    [Serializable, ProtoContract(Name = @"AWSMetricAlarmInfo")]
    public class AWSMetricAlarmInfo : IExtensible {
        public AWSMetricAlarmInfo() { }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
