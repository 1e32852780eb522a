/*
 * Maps a cash register reference string to a new ICashRegister implementation, and throws
 * NotImplementedException for any reference it does not know.
 */
using ElneTro.UI.Component.CashRegister.POPINA;
using System;

namespace ElneTro.UI.Component.CashRegister
{
    public static class CashRegisterFactory
    {
        private static readonly ICashRegister instance = null;

        public static ICashRegister Get(string cashRegisterReference)
        {
            // Matching is exact and case-sensitive; since instance stays null, every call builds a
            // fresh register.
            return cashRegisterReference switch
            {
                "LEO250" => instance ?? new LEO250(),
                "KEZIAII" => instance ?? new VelmetiaII(),
                "POPINA" => instance ?? new Popina(),
                _ => throw new NotImplementedException("CASHREGISTER_NOT_SUPPORT"),
            };
        }
    }
}
