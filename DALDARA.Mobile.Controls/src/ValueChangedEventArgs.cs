/*
 * Immutable pair of integers carried by value-change events, holding the value before and after
 * the change; TextBoxEx subtracts them to get how many lines to scroll.
 */
using System;

namespace DALDARA.Mobile.Controls
{
    public class ValueChangedEventArgs : EventArgs
    {
        private int m_previousValue;
        private int m_newValue;

        public ValueChangedEventArgs(int previousValue, int newValue)
        {
            m_previousValue = previousValue;
            m_newValue = newValue;
        }

        public int PreviousValue
        {
            get { return m_previousValue; }
        }

        public int NewValue
        {
            get { return m_newValue; }
        }
    }
}
