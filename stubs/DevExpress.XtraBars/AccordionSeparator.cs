// Stand-in for DevExpress XtraBars navigation: a separator line among the elements of an accordion
namespace DevExpress.XtraBars.Navigation
{
    public class AccordionControlSeparator : AccordionControlElement
    {
    }
}
