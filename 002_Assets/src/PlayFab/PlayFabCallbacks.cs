namespace PlayFab
{
    /**
     * <summary>
     * PlayFab error callback, returned by PlayFabSettings
     * </summary>
     */
    public delegate void ErrorCallback(PlayFabError error);
}
