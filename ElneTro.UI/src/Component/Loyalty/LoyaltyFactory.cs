/*
 * Maps a loyalty reference string to a new ILoyalty implementation; Name holds the two strings the
 * switch accepts.
 */
using System;

namespace ElneTro.UI.Component.Loyalty
{
    public static class LoyaltyFactory
    {
        /// <summary>
        /// The loyalty references that Get knows, as the settings page offers them.
        /// </summary>
        public static class Name
        {
            public const string QOODOS = "QOODOS";
            public const string ADELYA = "ADELYA";
        }

        /// <summary>
        /// Each call builds a new instance; matching is exact and case-sensitive, so null, a case
        /// variant or any other string throws.
        /// </summary>
        public static ILoyalty Get(string loyaltyReference)
        {
            switch (loyaltyReference)
            {
                case "QOODOS":
                    return new Qoodos();
                case "ADELYA":
                    return new Adelya.Adelya();
                default:
                    throw new NotImplementedException("LOYALTY_NOT_SUPPORT");
            }
        }
    }
}
