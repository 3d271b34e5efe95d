/*
 * Adds nothing to UserControl; it serves as a shared base type.
 */
using System.Windows.Controls;

namespace OBDATEC
{
    public class UserControlBase : UserControl
    {
    }
}
