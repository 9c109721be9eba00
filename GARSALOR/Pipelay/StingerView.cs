/*
 * Turns a stinger model into one 3D visual by chaining its sections end to end. The first section
 * keeps its own global hinge location. Each later section is placed at the previous section's
 * global hinge plus that previous section's forward hinge offset. That location is written back
 * into the model's section before the section is drawn. A model with no sections, or whose count
 * disagrees with its section list, shows a message box and yields null.
 */
using System;
using System.Linq;
using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using NativeModel;

namespace GARSALOR.Pipelay
{
    public class StingerView : ModelVisual3D
    {
       public StingerModel StingerModel { get; set; }

        public StingerView()
        {
        }
        public ModelVisual3D updatestingervisual(StingerModel mysm)
        {
            if (mysm.NumberOfSections <= 0)
            {
                MessageBox.Show("updatestingervisual: NumberOfSections zero");
                return null;
            }

            if (mysm.NumberOfSections != mysm.Sections.Count)
            {
                MessageBox.Show("updatestingervisual: section count mismatch");
                Console.WriteLine("updatestingervisual: DataMaster = " + mysm.NumberOfSections.ToString());
                Console.WriteLine("updatestingervisual:      count = " + mysm.Sections.Count.ToString());
                return null;
            }


            ModelVisual3D mv = new ModelVisual3D();

            // The chain is seeded from section 0's own global hinge, so assigning it back on the
            // first pass leaves section 0 where it was.
            Vector3D forwardhingelocationuse = mysm.Sections[0].GlobalHingeLocation;

            for (int sectioncounter = 0; sectioncounter < mysm.NumberOfSections; sectioncounter++)
            {

                StingerSectionView ssv = new StingerSectionView(mysm.Sections[sectioncounter]);
                ssv.ThetaDiv = 32;
                ssv.RollerDiameterScale = 1.5;
                ssv.DiameterScale = 1.5;
                ssv.RollerLengthFactor = 3.0;
                
                // The position is stored in the model before building the section's view. For
                // example, section 0 at (0,0,0) with forward offset (10,0,0) puts section 1 at
                // (10,0,0); if section 1 has an offset of (8,-2,0), section 2 lands at (18,-2,0).
                mysm.Sections[sectioncounter].GlobalHingeLocation = forwardhingelocationuse;

                ModelVisual3D thissectionvisual = ssv.updatestingersectionvisual();
                // A section that yields no visual is skipped, but its offset still moves the chain
                // along.
                if (thissectionvisual != null)
                    mv.Children.Add(thissectionvisual);

                forwardhingelocationuse = 
                    mysm.Sections[sectioncounter].GlobalHingeLocation + mysm.Sections[sectioncounter].forwardhingelocation;
            } // end foreach section 

             return mv;
        }
        // end update stinger visual
       
     }
        // end class stinger visual
}
