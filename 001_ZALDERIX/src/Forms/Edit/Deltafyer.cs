/*
 * Detects whether watched values have changed since a baseline. Each registered control property
 * and each string-producing delegate is read, the results are joined into one string, and that
 * string is hashed with SHA-256. FinalizeWatchlist records the baseline hash, and Compare must
 * come after it to check the baseline against a fresh hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace ZALDERIX.Forms.Edit
{
    public class Deltafyer
    {
        readonly Dictionary<object, PropertyInfo> _controls;
        readonly List<Func<string>> _toStringDelegates;
        byte[] _finalizedHash;

        public Deltafyer()
        {
            _controls = new Dictionary<object, PropertyInfo>();
            _toStringDelegates = new List<Func<string>>();
        }

        public void AddControl(object control, string property)
        {
            if (control == null) throw new ArgumentNullException(nameof(control));
            PropertyInfo pi = control.GetType().GetProperty(property);
            if (pi == null) throw new ArgumentException("property does not exist for the given control", nameof(property));

            // Dictionary.Add throws ArgumentException if the same control is added twice, so each
            // control can watch only one property.
            _controls.Add(control, pi);            
        }

        public void AddToStringMethod(Func<string> toStringDelegate)
        {
            if (toStringDelegate == null) throw new ArgumentNullException(nameof(toStringDelegate));
            _toStringDelegates.Add(toStringDelegate);
        }

        public void FinalizeWatchlist()
        {   
            _finalizedHash = CalculateHash();
        }

        public bool Compare()
            => !_finalizedHash.SequenceEqual(CalculateHash());

        private byte[] CalculateHash()
        {
            string comparisonString = "";
            // A null property value contributes nothing to the string, just as an empty one does.
            foreach (var item in _controls)
                comparisonString += item.Value.GetValue(item.Key)?.ToString();
            foreach (var item in _toStringDelegates)
                comparisonString += item();

            SHA256Managed sha256 = new SHA256Managed();
            return sha256.ComputeHash(Encoding.UTF8.GetBytes(comparisonString));
        }
    }
}
