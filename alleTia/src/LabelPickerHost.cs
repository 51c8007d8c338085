/*
 * Places a newly created Label on a C1 ribbon.
 */
using System.Windows.Forms;
using C1.Win.C1Ribbon;

namespace alleTia
{
    public class LabelPickerHost : C1.Win.C1Ribbon.RibbonControlHost
    {
        public LabelPickerHost()
            : base(new Label())
        {
        }

        public new Label Control
        {
            // The cast holds because the constructor hands the base a Label.
            get { return (Label)base.Control; }
        }
    }
}
