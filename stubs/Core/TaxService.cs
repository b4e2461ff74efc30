// Stand-in for the host's tax service (Jalbeno.Core.Interfaces): rates from the stored tax records.
using System;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Core.Interfaces
{
    public class TaxService : ITaxService
    {
        /// <summary>Percent of the latest record of that type valid from the date or before; 0 without one.</summary>
        public double GetTaxValue(ts_DataTaxes.TaxType taxType, DateTime date)
        {
            var tax = DataStore.All<ts_DataTaxes>().Where(t => t.Type == taxType && t.ValidFrom <= date)
                .OrderBy(t => t.ValidFrom).LastOrDefault();
            return tax?.Percent ?? 0;
        }
    }
}
