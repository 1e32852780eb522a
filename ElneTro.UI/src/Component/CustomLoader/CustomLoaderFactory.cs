/*
 * Chooses a loader from a cash register reference: KEZIAII and POPINA get LoaderGALVONEX, while
 * null or any other value falls back to LoaderDefault instead of throwing.
 */
namespace ElneTro.UI.Component.CustomLoader
{
    public static class CustomLoaderFactory
    {

        public static ICustomLoader Get(string cashRegisterReference = null)
        {
            switch (cashRegisterReference)
            {
                case "KEZIAII": return new LoaderGALVONEX();
                case "POPINA": return new LoaderGALVONEX();
                default: return new LoaderDefault();
            }
        }
    }
}
