namespace SelsaRen.Activation.Shared
{
    using System;
    using Helpers;

    /// <summary>
    /// Trial info details
    /// </summary>
    [Serializable]
    internal class TrialInfo
    {
        #region Fields

        /// <summary>
        /// Trial days
        /// </summary>
        const int TrialDays = 15;

        /// <summary>
        /// Flag to indicate if the data was tampered with
        /// </summary>
        private bool _Tampered = false;

        /// <summary>
        /// Trial expiry date
        /// </summary>
        private DateTime? _TrialExpiryDate = null;

        /// <summary>
        /// Last run - evaluation session. Used to detect back date tampering tries.
        /// </summary>
        private DateTime? _LastRun = null;

        #endregion

        #region Ctors

        /// <summary>
        /// Chains to the parameterless constructor first, so a fresh 15-day trial with Tampered
        /// false stays in place whenever the data is empty or cannot be read.
        /// </summary>
        internal TrialInfo(byte[] data)
            : this()
        {
            DeserializeAndDecryptData(data);
        }

        internal TrialInfo()
        {
            // Uses local time, so expiry is measured in the machine's clock and time zone.
            LastRun = DateTime.Now;
            // Expiry is exactly TrialDays after this moment, same time of day: a first run at day
            // 0, 10:00 expires at day 15, 10:00.
            TrialExpiryDate = LastRun.Value.AddDays(TrialDays);
            Tampered = false;
        }

        #endregion

        #region Props

        /// <summary>
        /// Flag to indicate if the data was tampered with
        /// </summary>
        internal bool Tampered
        {
            get { return _Tampered; }
            set { _Tampered = value; }
        }

        /// <summary>
        /// Expiry date
        /// </summary>
        internal DateTime? TrialExpiryDate
        {
            get { return _TrialExpiryDate; }
            set { _TrialExpiryDate = value; }
        }

        /// <summary>
        /// Last run - evaluation session. Used to detect back date tampering tries.
        /// </summary>
        internal DateTime? LastRun
        {
            get { return _LastRun; }
            set { _LastRun = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Encrypts and serializes object data
        /// </summary>
        internal byte[] EncrypAndSerializeData()
        {
            // Stays null if serialization fails, so callers get null rather than an exception.
            byte[] data = null;

            try
            {
                data = Serialization.CryptoSerialize(this);
            }
            catch (Exception ex)
            {
                Logging.Error("Trial notification (3) {0}", ex.Message);
            }

            return data;
        }

        /// <summary>
        /// Deserializes and decrypts data
        /// </summary>
        private void DeserializeAndDecryptData(byte[] data)
        {
            // Null or empty input is treated as no saved record and keeps the fresh trial without
            // setting Tampered.
            if (data == null || data.Length == 0) return;

            try
            {
                // Only the two dates are copied; the stored Tampered value is ignored, so only a
                // failed read here sets it.
                TrialInfo tInfo = Serialization.CryptoDeserialize<TrialInfo>(data);
                this.TrialExpiryDate = tInfo.TrialExpiryDate;
                this.LastRun = tInfo.LastRun;
            }
            catch (Exception ex)
            {
                Logging.Error("Trial notification (2) {0}", ex.Message);
                // The dates keep the fresh-trial defaults from the constructor; only this flag
                // marks the record as unreadable.
                Tampered = true;
            }
        }

        #endregion
    }
}
