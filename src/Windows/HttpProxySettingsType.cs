namespace Fennedor.Windows
{
    public enum HttpProxySettingsType
    {
        SystemDefault,
        NoProxy,
        CustomProxy
    }
}
