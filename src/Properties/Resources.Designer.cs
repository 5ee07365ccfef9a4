namespace WorldGate.Properties
{
    internal class Resources
    {
        static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("WorldGate.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap wt_banner_50x400_2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("wt_banner_50x400_2"); }
        }
    }
}
