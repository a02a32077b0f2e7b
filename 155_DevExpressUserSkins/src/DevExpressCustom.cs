namespace DevExpress.UserSkins
{
    public class DevExpressCustom
    {
        public DevExpressCustom()
        {

        }

        /// <summary>
        /// Builds a new two-element array on every read, so a caller changing it never affects what
        /// later reads return.
        /// </summary>
        public string[] SkinInfo1
        {
            get
            {
                return new string[] { "DevYellow", "devyellow." };
            }
        }

        /// <summary>
        /// Same shape and per-read allocation as SkinInfo1, holding its own pair of strings.
        /// </summary>
        public string[] SkinInfo2
        {
            get
            {
                return new string[] { "DevRed", "devred." };
            }
        }
    }
}
