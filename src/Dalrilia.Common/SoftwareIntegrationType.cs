namespace Dalrilia.Common
{
    /// <summary>
    /// The accounting package a forecast is integrated with.
    /// </summary>
    public enum SoftwareIntegrationType
    {
        MyobAdvanced,
    }
}
