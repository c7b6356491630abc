/*
 * Holds the grout item and product shared between the caller and the edit dialog, and converts the
 * product's unit into stored volume.
 */
using System;
using AndroidX.Lifecycle;
using Gartatec.Production;


namespace Gartatec.Fep.App
{
    public class EditGroutCoverageViewModel:ViewModel
    {
        public GroutCoverageItem Item { set; get; }


        public IProduct Product { set; get; }

        public Double LogicVolumePerUnit
        {
            get
            {
                // Product must be set first. Units other than liter and US gallon use 1e9, the
                // cubic millimetres in a cubic metre.
                switch (Product.Unit)
                {
                    case ProductUnit.Liter:
                        return 1.0e6;
                    case ProductUnit.USGal:
                        return 3.78541e6;
                    default:
                        return 1.0e9;
                }
            }
        }
    }
}
