namespace FacebookHttpLib
{
    public static class FacebookKeyWords
    {
        /// <summary>
        /// Prefix of the payloads that the bot reads back as intents.
        /// </summary>
        public const string INTENT_CODE = "****";
    }
}
