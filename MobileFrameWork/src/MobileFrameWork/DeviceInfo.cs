/*
 * Declares an empty DeviceInfo class with no fields or methods.
 */
namespace MobileFrameWork
{
    public class DeviceInfo
    {

    }
}
