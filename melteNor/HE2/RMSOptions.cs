/*
 * Chooses which measurement-error calculations run for a main and a control curve, and stores an
 * interval; all of these are exchanged with XML. GetErrorCalculators yields a new calculator for
 * each enabled flag, in a fixed order: reference, gradient, absolute.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using melteNor.HE2.Error;

namespace melteNor.HE2
{
    /// <summary>
    /// Параметры расчетов ошибки измерений
    /// </summary>
    public class RMSOptions
    {
        public bool UseRefRMS = true; // Напряжения вдоль эталона
        public bool UseGradientRMS = false;
        public bool UseAbsRMS = false;
        /// <summary>
        /// Задать все ошибки, которые нужно посчитать
        /// </summary>
        public IEnumerable<ErrorCalc> GetErrorCalculators(Data.Curve main, Data.Curve control)
        {
            // As an iterator, this reads the flags and creates calculators only as the caller
            // enumerates, not when the method is called.
            if (UseRefRMS)
            {
                yield return new RefRMSCalc(main, control);
            }
            if (UseGradientRMS)
            {
                yield return new GradientRMSCalc(main, control);
            }
            if (UseAbsRMS)
            {
                yield return new AbsRMSCalc(main, control);
            }
        }

        public double Interval = 1;
        internal void ReadWrite(melteNor.IO.SimpleXml xml)
        {
            // Each setting goes to the xml helper along with its current value and takes back what
            // the helper returns.
            this.Interval = xml.InnerDouble("Interval", this.Interval);
            this.UseRefRMS = xml.InnerBool("RefRMS", this.UseRefRMS);
            this.UseGradientRMS = xml.InnerBool("GradientRms", this.UseGradientRMS);
            this.UseAbsRMS = xml.InnerBool("AbsRms", this.UseAbsRMS);
        }

    }
}
