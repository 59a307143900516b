/*
 * Gives each class T one lazily made instance: the first GetInstance call builds it with T's
 * parameterless constructor, and later calls return the same object.
 */
namespace Game.Base
{
    /// <summary>
    /// 单例基类，第一次GetInstance时创建
    /// </summary>
    public class Singleton<T> where T : new()
    {
        private static T ms_instance;

        public static T GetInstance()
        {
            if (ms_instance == null)
            {
                ms_instance = new T();
            }
            return ms_instance;
        }
    }
}

// 只被using引用的命名空间
namespace Game.Net
{
}

namespace DeviceData
{
}
