/*
 * Bare help form; the constructor only builds the designer-generated layout.
 */
using System.Windows.Forms;

namespace ModServTCP
{
    public partial class HelpWindow : Form
    {
        public HelpWindow()
        {
            InitializeComponent();
        }
    }
}
