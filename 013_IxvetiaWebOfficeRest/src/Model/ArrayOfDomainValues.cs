using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ixvetia.WebOffice.Rest.Model {
    /// <summary>
    /// ArrayOfDomainValues
    /// </summary>
    [DataContract]
    public class ArrayOfDomainValues : List<TypeCodedValue>, IEquatable<ArrayOfDomainValues>
    {
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="obj">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as ArrayOfDomainValues);
        }

        /// <summary>
        /// Returns true if ArrayOfDomainValues instances are equal
        /// </summary>
        /// <param name="other">Instance of ArrayOfDomainValues to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ArrayOfDomainValues other)
        {
            if (other == null)
                return false;

            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hash = 41;
                foreach (var item in this)
                    hash = hash * 59 + (item?.GetHashCode() ?? 0);
                return hash;
            }
        }
    }

}
