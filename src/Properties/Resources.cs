/*
 * Loads images from the assembly's EyesBaby.Properties.Resources resources through one lazily
 * created ResourceManager, which the image property uses to fetch a bitmap by name.
 */
namespace EyesBaby.Properties
{
    /// <summary>
    ///   强类型资源类，用于查找 Resources.resx 中的图片。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("EyesBaby.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap 黑屏
        {
            get
            {
                // GetObject returns null for a name not in the resources, and the cast passes that
                // through as a null Bitmap.
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("黑屏")));
            }
        }
    }
}
