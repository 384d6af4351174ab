namespace Assets.Entities
{
    /// <summary>
    /// Kind of the running build: a production build hides exceptions of the server listener
    /// behind the new-version message; a debug build logs them.
    /// </summary>
    public enum BuildMode
    {
        DEBUG,
        PRODUCTION
    }
}
