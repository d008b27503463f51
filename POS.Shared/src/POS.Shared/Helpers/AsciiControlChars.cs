namespace POS.Shared.Helpers
{
    /// <summary>
    /// ASCII control codes as char constants. Being const, their values are compiled into every
    /// caller, so changing one means rebuilding each assembly that uses it.
    /// </summary>
    public static class AsciiControlChars
    {
        public const char Nul = '\0'; // decimal value = 0
        public const char Escape = (char)0x1B; // decimal value = 27
        public const char DataLinkEscape = (char)0x10; // decimal value = 16
        public const char EndOfTransmission = (char)0x04; // decimal value = 4
        public const char FormFeed = (char)0x0C; // decimal value = 12
        public const char CarriageReturn = (char)0x0D; // decimal value = 13
        public const char HorizontalTab = (char)0x09; // decimal value = 9
        public const char Cancel = (char)0x18; // decimal value = 24
        public const char Newline = (char)0x0A; // decimal value = 10
        public const char GroupSeparator = (char)0x1D; // decimal value = 29
        public const char FileSeparator = (char)0x1c; // decimal value = 28

    }
}
