/*
 * Internal contract with one setter per mouse-driven state (hover, normal, disabled and down),
 * each taking MouseEventArgs.
 */
using System.Windows.Forms;

namespace UIInfrastructure.Abstracts.Events
{
   internal interface IHaveMouseStates
    {
        void SetStateMouseHover(MouseEventArgs e);
        void SetStateNormal(MouseEventArgs e);
        void SetStateDisabled(MouseEventArgs e);
        void SetStateMouseDown(MouseEventArgs e);

    }
}
