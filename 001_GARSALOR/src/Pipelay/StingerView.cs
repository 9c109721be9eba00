using System.Windows;
using System.Windows.Media.Media3D;
using GARSALOR.Pipelay;

namespace GARSALOR.Pipelay {
    /// <summary>
    /// Builds the whole stinger by chaining its sections hinge to hinge.
    /// </summary>
    public class StingerView : ModelVisual3D
    {

        public StingerModel StingerModel { get; set; }


        // Constructor
        public StingerView() { }

        /// <summary>
        /// Returns null for no sections or a count that does not match the section list; a section
        /// whose own build fails is skipped and the rest are still drawn.
        /// </summary>
        public ModelVisual3D updatestingervisual(StingerModel mysm)
        {
            ModelVisual3D stingervisual = new ModelVisual3D();

            if (mysm.NumberOfSections <= 0)
            {
                return null;
            }

            if (mysm.NumberOfSections != mysm.Sections.Count)
            {
                MessageBox.Show("updatestingervisual: section count mismatch");
                System.Console.WriteLine("updatestingervisual: DataMaster = " + mysm.NumberOfSections.ToString());
                System.Console.WriteLine("updatestingervisual:      count = " + mysm.Sections.Count.ToString());
                return null;
            }



            // The first section keeps its stored hinge; each later one is placed at the previous
            // hinge plus that section's forward hinge offset. This writes back into the model's
            // sections.
            Vector3D globalstingersectionlocation = mysm.Sections[0].GlobalHingeLocation;
            for ( int si = 0; si< mysm.NumberOfSections;si++)
            {
                StingerSectionView sv = new StingerSectionView(mysm.Sections[si]);
                sv.ThetaDiv = 32;
                sv.RollerDiameterScale = 1.5;
                sv.DiameterScale = 1.5;
                sv.RollerLengthFactor = 3;
                mysm.Sections[si].GlobalHingeLocation = globalstingersectionlocation;
                ModelVisual3D srvis = sv.updatestingersectionvisual();
                if ( srvis != null)
                {
                    stingervisual.Children.Add(srvis);
                }
                globalstingersectionlocation = mysm.Sections[si].GlobalHingeLocation + mysm.Sections[si].forwardhingelocation;
            }
            return stingervisual;
        }
    }
}
