/*
 * Hosts a newly created Windows Forms DateTimePicker inside a C1 ribbon.
 */
using System.Windows.Forms;
using C1.Win.C1Ribbon;

namespace alleTia
{
    public class DateTimePickerHost : C1.Win.C1Ribbon.RibbonControlHost
    {
        public DateTimePickerHost()
            : base(new DateTimePicker())
        {
        }
    }
}
