/*
 * Delivery outcomes numbered 0 to 21 without gaps. Succeeded, at zero, is the default, and
 * UnknownError is the last value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public enum MobileMessageDeliveryCode
    {
        Succeeded = 0,
        ServiceUpdated = 1,
        InvalidUser = 2,
        UnregisteredUser = 3,
        ExpiredUser = 4,
        UnregisteredService = 5,
        InvalidRecipient = 6,
        CrossCarrier = 7,
        InvalidChar = 8,
        InvalidMedia = 9,
        /// <summary>
        /// The six limit codes, PerDayMessageLimit through SlidesLimit, take the consecutive values
        /// 10 to 15.
        /// </summary>
        PerDayMessageLimit = 10,
        PerMonthMessageLimit = 11,
        PerBatchMessageLimit = 12,
        LengthLimit = 13,
        SizeLimit = 14,
        SlidesLimit = 15,
        InvalidFormat = 16,
        ServiceNetwork = 17,
        NoScheduled = 18,
        LowBalance = 19,
        CeasedService = 20,
        UnknownError = 21
    }
}
