namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// How a light user signed in; stored as an int in the "LightUserType" preference and sent as
    /// the purchase type (0 in-app account, 1 Google, 2 Facebook).
    /// </summary>
    public enum LoginType
    {
        InApp = 0,
        Google = 1,
        Facebook = 2
    }
}
