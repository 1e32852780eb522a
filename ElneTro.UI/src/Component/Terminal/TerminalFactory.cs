/*
 * Maps a terminal reference string to a new ITerminal instance, creating a fresh object on each
 * call; matching is exact and case-sensitive.
 */
using ElneTro.UI.Component.Terminal.Ingenico;
using ElneTro.UI.Component.Terminal.Yavin;
using ElneTro.UI.Component.Terminal.Nepting;
using System;

namespace ElneTro.UI.Component.Terminal
{
    public static class TerminalFactory
    {
        public static ITerminal Get(string terminalReference)
        {
            switch (terminalReference)
            {
                case "ICT220":
                    return new ICT220();
                case "NEPTING":
                    return new S300();
                case "YAVIN":
                    return new YavinLocal();
                default:
                    // Any other reference, including null, ends here, because a switch on a null
                    // string falls to default.
                    throw new NotImplementedException("TERMINAL_NOT_SUPPORT");
            }
        }
    }
}
