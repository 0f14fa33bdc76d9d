using System;
using System.Collections.Generic;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// Handling of the DMi8 compound method
    /// </summary>
    internal class CompoundMethods : ContrastingMethods, ICacheMethodValue
    {
        protected IdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method> all;
        protected IdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method> supported;
        protected IdConverter idConverter;
        protected Connection connection;

        /// <summary>
        /// Contains the cached method value
        /// </summary>
        private VelmeTro.Embedded.HardwareModel.Method _CacheValue = VelmeTro.Embedded.HardwareModel.Method.UNDEF;

        public IdConverter Converter
        {
            get { return idConverter; }
        }

        /// <summary>
        /// Constructor of the CompoundMethods object
        /// </summary>
        /// <param name="connection">Connection to be used for sending commands</param>
        /// <param name="idConverter">Translation utility between db and tcp id's</param>
        internal CompoundMethods(Connection connection, IdConverter idConverter)
        {
            // Both fields must be set before anything below runs, because Parse reads idConverter
            // and UpdateSupportedMethods sends commands on connection.
            this.idConverter = idConverter;
            this.connection = connection;

            // This will never change so let's construct it at once
            all = this.Parse(new string('1', 32));

            // This may change after startup, so construct it using the
            // UpdateSupportedMethods() method
            this.UpdateSupportedMethods();
        }

        /// <summary>
        /// Gets current compound method
        /// </summary>
        public VelmeTro.Embedded.HardwareModel.Method Current
        {
            get
            {
                // A cached UNDEF counts as empty. If the device reports a code the converter
                // cannot map, nothing useful is cached and every read asks the device again.
                if (IsCachedValueValid())
                {
                    return GetCachedValue();
                }

                HardwareModel.Method value = idConverter.FromHardware(connection.SendReceiveInt("70028"));
                CacheValue(value);
                return value;
            }
            set
            {
                // If the send throws, the cache keeps the old value. A method the converter cannot
                // map goes out as -1.
                connection.SendReceive("70029 " + idConverter.ToHardware(value), 6000);

                // Changed Method Value
                CacheValue(value);
            }
        }

        /// <summary>
        /// Parse a flag string into an ordered list
        /// </summary>
        /// <param name="s">Flag string with list</param>
        /// <returns>List of all unique methods contained in the flag string</returns>
        internal IdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method> Parse(string s)
        {
            // A null or empty flag string yields an empty list.
            InternalIdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method> list = new InternalIdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method>();

            if (s != null && s.Length > 0)
            {
                // The hardware code of a flag is its distance from the end of the string. For
                // "0101", the last character gives code 0 and the second last gives code 2, so the
                // result is TL_BF and TL_DF in that order.
                int hwMethod = 0;

                // Iterate over flag string from lsb to msb
                for (int i = s.Length - 1; i >= 0; i--)
                {
                    // Any character other than '0' counts as set.
                    if (s[i] != '0')
                    {
                        HardwareModel.Method method = idConverter.FromHardware(hwMethod);
                        // Set flags whose code has no mapping are skipped, so a longer string
                        // cannot add entries.
                        if (method != VelmeTro.Embedded.HardwareModel.Method.UNDEF)
                        {
                            list.Items.Add(new EnumMatchesId<HardwareModel.Method>(method));
                        }
                    }
                    // The code advances for every character, set or not, so each flag keeps its
                    // position.
                    hwMethod++;
                }
            }

            return list;
        }

        /// <summary>
        /// Gets list of all supported methods
        /// </summary>
        public IdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method> Supported
        {
            get { return supported; }
        }

        /// <summary>
        /// Gets list of all compound methods
        /// </summary>
        public IdBasedList<EnumValueAsObject<HardwareModel.Method>, HardwareModel.Method> All
        {
            get { return all; }
        }

        /// <summary>
        /// Updates the supported methods list from the Microscope
        /// </summary>
        public void UpdateSupportedMethods()
        {
            if (!NativeMicroscope.Pioneer)
            {
                supported = Parse(connection.SendReceiveString("70026"));
            }
            
            else // The two sides of the DMI8 part
            {
                // The right side is put first, so the left side's flags sit at the end of the
                // combined string and get the low codes. Swapping the two strings swaps which side
                // supplies which codes.
                string strRightSide = connection.SendReceiveString("70026 :2", 1);
                string strLeftSide = connection.SendReceiveString("70026 :1", 1);
                supported = Parse(strRightSide + strLeftSide);
            }
        }      

        /// <summary>
        /// CacheValue method.
        /// </summary>
        /// <param name="methValue">A parameter of enumeration type HardwareModel.Method which contains the Compound Method value.</param>
        /// <remarks>
        /// This method sets the cached Compound Method value.
        /// </remarks>
        public void CacheValue(VelmeTro.Embedded.HardwareModel.Method methValue)
        {
            _CacheValue = methValue;
        }


        /// <summary>
        /// HasCachedValueChanged method.
        /// </summary>
        /// <param name="methValue">A parameter of enumeration type HardwareModel.Method.</param>
        /// <returns>True if the given value differs from the cached Compound Method value, otherwise False.</returns>
        /// <remarks>This method checks whether the given Compound Method value differs from the cached one.
        /// </remarks>
        public bool HasCachedValueChanged(VelmeTro.Embedded.HardwareModel.Method methValue)
        {
            if (_CacheValue != methValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// GetCachedValue method.
        /// </summary>
        /// <returns>Enumeration of type HardwareModel.Method cached value.</returns>
        /// <remarks>
        /// This method returns the Compound Method value from the cache.
        /// </remarks>
        public VelmeTro.Embedded.HardwareModel.Method GetCachedValue()
        {
            return _CacheValue;
        }


        /// <summary>
        /// Check cache is valid or not
        /// </summary>
        /// <returns>Returns true cache is valid else false</returns>
        public bool IsCachedValueValid()
        {
            if (_CacheValue != VelmeTro.Embedded.HardwareModel.Method.UNDEF)
            {
                return true;
            }
            return false;
        }

        ///<summary> Reset the cached value </summary>
        public void ResetCache()
        {
            // The next read of Current then queries the device.
            _CacheValue = VelmeTro.Embedded.HardwareModel.Method.UNDEF;
        }

        /// <summary>
        /// Converter between hardware and unique method id's
        /// </summary>
        internal interface IdConverter
        {
            /// <summary>
            /// Converts a unique method id to a hardware method id
            /// </summary>
            /// <param name="uniqueMethod">Unique method</param>
            /// <returns>Hardware method id</returns>
            int ToHardware(VelmeTro.Embedded.HardwareModel.Method uniqueMethod);

            /// <summary>
            /// Converts a hardware method id to a unique method id
            /// </summary>
            /// <param name="hwMethod">Hardware method id</param>
            /// <returns>Unique method</returns>
            VelmeTro.Embedded.HardwareModel.Method FromHardware(int hwMethod);
        }
    }
}
