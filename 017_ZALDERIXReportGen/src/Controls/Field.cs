/*
 * A WPF headered content control that adds nothing beyond its base class.
 */
using System.Windows.Controls;

namespace ZALDERIX.ReportGen.Controls
{
    public class Field : HeaderedContentControl
    {
        public Field()
        { }
    }
}
