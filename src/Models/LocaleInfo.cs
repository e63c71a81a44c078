/*
 * Plain data holder for a locale's code, display name and image.
 */
namespace QGRIP.Models
{
    public class LocaleInfo
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
    }
}
