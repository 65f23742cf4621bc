namespace Fennedor.Windows
{
    /// <summary>
    /// The values are the item indexes of the update channel combo in SettingsForm.
    /// </summary>
    public enum UpdateChannel
    {
        Stable,
        Beta
    }
}
