namespace Nova.GigabitController.Properties
{
    /// <summary>The program's own resources (Properties/Resources.resx).</summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("Nova.GigabitController.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string BUILD_VERSION
        {
            get { return ResourceManager.GetString("BUILD_VERSION"); }
        }
    }
}
