/*
 * Immutable record of one parsed instance, holding its object name, instance number, header and
 * payload, compared by value across all four.
 */
using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.CompareModel.Converter.ParFiles.Parsable
{
    public class ParObjectInstance : IParObjectInstance
    {
        public string ObjectName { get; }
        
        public int InstanceNumber { get; }
        
        public ParObjectHeader Header { get; }
        
        public ParObjectPayload Payload { get; }

        public ParObjectInstance(string objectName, int instanceNumber, ParObjectHeader header, ParObjectPayload payload)
        {
            ObjectName = objectName;
            InstanceNumber = instanceNumber;
            Header = header;
            Payload = payload;
        }

        /// <summary>
        /// Header and payload are compared through their own Equals methods.
        /// </summary>
        protected bool Equals(ParObjectInstance other)
        {
            return 
                ObjectName == other.ObjectName
                && InstanceNumber == other.InstanceNumber
                && Header.Equals(other.Header) 
                && Payload.Equals(other.Payload);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a derived type never equals a
            // base instance, even with equal fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ParObjectInstance) obj);
        }

        public override int GetHashCode()
        {
            // Combines the same four fields that Equals compares, multiplying by 397 between
            // steps; a null ObjectName would throw NullReferenceException here.
            int hashCode = ObjectName.GetHashCode();
            hashCode = (hashCode * 397) ^ InstanceNumber;
            hashCode = (hashCode * 397) ^ Header.GetHashCode();
            hashCode = (hashCode * 397) ^ Payload.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(ParObjectInstance left, ParObjectInstance right)
        {
            // object.Equals(left, right) returns true for two nulls and false when only one is
            // null; otherwise it calls the override above.
            return Equals(left, right);
        }

        public static bool operator !=(ParObjectInstance left, ParObjectInstance right)
        {
            return !Equals(left, right);
        }
    }
}
