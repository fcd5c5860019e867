namespace CysaTo.JsonMap
{
    /// <summary>
    /// Message texts by id. The texts themselves are not part of this source: each id yields a
    /// neutral placeholder that names it.
    /// </summary>
    internal static class MessageText
    {
        public static string Get(int id) => $"[message {id}]";
    }
}
