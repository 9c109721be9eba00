// Stand-in for pldynwrapclass, the managed wrapper of the PLDYNA pipelay analysis engine. The
// engine, a finite-element solver, can't be had and is not rebuilt here: this class serves the
// results of analyses already run, read once from a plain text data file. The file is the one
// that the environment variable PLDYNA_RESULTS names, else pldyna.dat beside the program; without
// it the engine has no runs. Each line of the file is one record: the name of its class, then
// FIELD=value pairs named as the class's fields (a value with spaces goes in double quotes).
// MODEL_NUMBER and CASE_NUMBER select the records of a model and case even where the class has no
// such field. Lines starting with # are comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace NativeModel
{
    public class pldynwrapclass
    {
        public enum ANALYSIS_TYPE { JAY_TYPE }
        public enum ANALYSIS_METHOD { STATICS, RERUN, DYNAMICS }

        public class w3Dcoordinate { public double x; public double y; public double z; }
        public class w3Dindex { public int i1; public int i2; public int i3; }
        public class wRUN_SUMMARIES
        {
            public string TITLE; public int MODEL_NUMBER; public int CASE_NUMBER; public int ANALYSIS_TYPE;
            public int ANALYSIS_METHOD; public int ELEMENT_COUNT; public int TIME_STEPS;
        }
        public class wSTATIC_RESULTS
        {
            public int MODEL_NUMBER; public int CASE_NUMBER; public int MOMENT_NODE; public int ROLLER_NUMBER;
            public float TOP_TENSION; public float MAXIMUM_MOMENT; public float MAX_ROLLER_LOAD;
        }
        public class wDYNAMIC_RESULTS
        {
            public int MODEL_NUMBER; public int CASE_NUMBER; public int MOMENT_NODE; public int ROLLER_NUMBER;
            public float TOP_TENSION; public float TENSION_TIME_STEP; public float MAXIMUM_MOMENT; public float MOMENT_TIME_STEP;
            public float MAX_ROLLER_LOAD; public float LOAD_TIME_STEP; public float FIRST_OUTPUT_TIME; public int TOTAL_TIME_STEPS;
        }
        public class wROUTE_DATA
        {
            public float SEABED_SLOPE; public float WATER_DEPTH; public float ROUTE_ANGLE; public float ROUTE_RADIUS;
            public float VERTEX1_X; public float VERTEX1_Y; public float VERTEX1_Z; public float VERTEX2_X; public float VERTEX2_Y; public float VERTEX2_Z;
            public float ARC_FROM_VERTEX; public float SEABED_NORMALX; public float SEABED_NORMALY; public float SEABED_NORMALZ;
            public float RT1; public float BARGE_HEADING; public float BARGE_OFFSET; public int ROUTE_TYPE;
            public int CLOUD_POINT_COUNT; public int TRIANGLE_COUNT;
        }
        public class wELEMENT_DATA
        {
            public int MODEL_NUMBER; public int ELEMENT_NUMBER; public int FIRST_NODE; public int SECOND_NODE;
            public int PIPE_CLASS; public int UNIFORM_LOAD_CLASS; public int DISCRETE_FORCE_CLASS; public int BUOY_CLASS;
            public int SEABED_SET; public float FORCE_LOCATION; public float BUOY_LOCATION; public float ELEMENT_LENGTH; public string LABEL;
        }
        public class wPIPE_GEOMETRY
        {
            public float TIME_STEP; public float X_COORDINATE; public float Y_COORDINATE; public float Z_COORDINATE;
            public float DX_COORDINATE; public float DY_COORDINATE; public float DZ_COORDINATE; public float ELEMENT_LENGTH;
        }
        public class wPIPE_FORCE { public float TIME_STEP; public float AXIAL_FORCE; public float X_MOMENT; public float Y_MOMENT; public float Z_MOMENT; }
        public class wROLLER_DATA
        {
            public int ROLLER_SET; public int STINGER_SEQUENCE; public float X_LOCAL; public float Y_LOCAL;
            public float AXIS_X_VECTOR; public float AXIS_Y_VECTOR; public float AXIS_Z_VECTOR;
        }
        public class wROLLER_FORCES { public float TIME_STEP; public float X_FORCE; public float Y_FORCE; public float Z_FORCE; }
        public class wSTINGER_DATA
        {
            public int STINGER_NUMBER; public int ROLLER_SET; public int SECTION_SEQUENCE; public float PITCH; public float ROLL; public float YAW;
        }
        public class wSTINGER_FORCES
        {
            public float TIME_STEP; public int STINGER_SEQUENCE; public float X_FORCE; public float Y_FORCE; public float Z_FORCE;
            public float MX_MOMENT; public float MY_MOMENT; public float MZ_MOMENT;
        }
        public class wSTINGER_BARGE_MOTION
        {
            public float TIME_STEP; public int SECTION_NUMBER; public float PITCH; public float ROLL; public float YAW;
            public float CC_X; public float CC_Y; public float CC_Z;
        }
        public class wJLAYBARGE_DATA
        {
            public int BARGE_NUMBER; public int ROLLER_SET; public float CENTER__LX; public float CENTER__LY; public float LENGTH;
            public float BEAM; public float PITCH; public float TENSIONER_LOCATION; public float TOWER_ANGLE;
            public float LOCALHINGE__LX; public float LOCALHINGE__LY; public float TOWERHINGE__LX; public float TOWERHINGE__LY;
        }

        private static List<Dictionary<string, string>> records;
        private static List<w3Dcoordinate> cloud;
        // The records that the last count call of each kind selected, for its record calls.
        private readonly Dictionary<string, List<Dictionary<string, string>>> selected = new Dictionary<string, List<Dictionary<string, string>>>();
        private int stingermodel;
        private double routex;

        public pldynwrapclass()
        {
            records = records ?? Load();
            cloud = cloud ?? Kind("w3Dcoordinate").Select(r => { w3Dcoordinate c = new w3Dcoordinate(); Copy(r, c); return c; }).ToList();
        }

        private static List<Dictionary<string, string>> Load()
        {
            string path = Environment.GetEnvironmentVariable("PLDYNA_RESULTS");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pldyna.dat");
            }
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            if (!File.Exists(path))
            {
                return list;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                Dictionary<string, string> record = new Dictionary<string, string> { ["KIND"] = text.Split(' ')[0] };
                foreach (Match pair in Regex.Matches(text, "(\\w+)=(\"[^\"]*\"|\\S+)"))
                {
                    record[pair.Groups[1].Value] = pair.Groups[2].Value.Trim('"');
                }
                list.Add(record);
            }
            return list;
        }

        private static IEnumerable<Dictionary<string, string>> Kind(string kind)
        {
            return records.Where(r => r["KIND"] == kind);
        }

        private static double Number(Dictionary<string, string> record, string field)
        {
            string value;
            return record != null && record.TryGetValue(field, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : 0.0;
        }

        // Selects the records of a kind for a model, and a case unless it is null; gives their number.
        private int Select(string kind, int model, int? casenumber)
        {
            selected[kind] = Kind(kind).Where(r => Number(r, "MODEL_NUMBER") == model
                && (casenumber == null || Number(r, "CASE_NUMBER") == casenumber)).ToList();
            return selected[kind].Count;
        }

        // Copies the fields of a record that the target's class has into the target. A field that
        // the record lacks gets its type's default, so that a target reused over several records
        // keeps nothing of the one before.
        private static void Copy(Dictionary<string, string> record, object target)
        {
            foreach (FieldInfo field in target.GetType().GetFields())
            {
                string value;
                field.SetValue(target, record != null && record.TryGetValue(field.Name, out value)
                    ? Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture)
                    : field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }

        private void CopySelected(string kind, int ix, object target)
        {
            List<Dictionary<string, string>> list;
            if (selected.TryGetValue(kind, out list) && ix >= 0 && ix < list.Count)
            {
                Copy(list[ix], target);
            }
        }

        private static Dictionary<string, string> First(string kind, int model, int casenumber)
        {
            return Kind(kind).FirstOrDefault(r => Number(r, "MODEL_NUMBER") == model && Number(r, "CASE_NUMBER") == casenumber);
        }

        private static Dictionary<string, string> Route => Kind("wROUTE_DATA").FirstOrDefault();

        private Dictionary<string, string> Barge => Kind("wJLAYBARGE_DATA").FirstOrDefault(r => Number(r, "MODEL_NUMBER") == stingermodel);

        // Run inventory and summaries.
        public void getrunsummariescount(ref int count) { count = Kind("wRUN_SUMMARIES").Count(); }

        /// <summary>
        /// The run count, and the base case: the case of the first static run.
        /// </summary>
        public void getruncountbasecase(ref int count, ref int basecase)
        {
            getrunsummariescount(ref count);
            basecase = (int)Number(Kind("wRUN_SUMMARIES").FirstOrDefault(r => Number(r, "ANALYSIS_METHOD") == (int)ANALYSIS_METHOD.STATICS), "CASE_NUMBER");
        }

        public void getrunsummaryrecord(wRUN_SUMMARIES record, ref int ix) { Copy(Kind("wRUN_SUMMARIES").ElementAtOrDefault(ix), record); }
        public void getstaticrunsummaryrecord(wSTATIC_RESULTS record, ref int modelno, ref int caseno) { Copy(First("wSTATIC_RESULTS", modelno, caseno), record); }
        public void getdynamicrunsummaryrecord(wDYNAMIC_RESULTS record, ref int modelno, ref int caseno) { Copy(First("wDYNAMIC_RESULTS", modelno, caseno), record); }

        // Elements, pipe geometry and forces.
        public void getelementdatacount(ref int modelno, ref int count) { count = Select("wELEMENT_DATA", modelno, null); }
        public void getelementdatarecord(wELEMENT_DATA record, ref int ix) { CopySelected("wELEMENT_DATA", ix, record); }
        public void getgeometrycount(ref int modelno, ref int caseno, ref int count) { count = Select("wPIPE_GEOMETRY", modelno, caseno); }
        public void getgeometryrecord(wPIPE_GEOMETRY record, ref int ix) { CopySelected("wPIPE_GEOMETRY", ix, record); }
        public void getforcecount(ref int modelno, ref int caseno, ref int count) { count = Select("wPIPE_FORCE", modelno, caseno); }
        public void getforcerecord(wPIPE_FORCE record, ref int ix) { CopySelected("wPIPE_FORCE", ix, record); }

        // Rollers.
        public void getrollersetcount(ref int modelno, ref int caseno, ref int count) { count = Select("wROLLER_DATA", modelno, caseno); }
        public void getrollerdatarecord(wROLLER_DATA record, ref int ix) { CopySelected("wROLLER_DATA", ix, record); }
        public void getrollerforcecount(ref int modelno, ref int caseno, ref int count) { count = Select("wROLLER_FORCES", modelno, caseno); }
        public void getrollerforcerecord(wROLLER_FORCES record, ref int ix) { CopySelected("wROLLER_FORCES", ix, record); }

        // Stinger and barge. The stinger data records of a case are the barge's rotation
        // (SECTION_SEQUENCE 0) and one record per stinger section (SECTION_SEQUENCE from 1).

        /// <summary>
        /// Selects the stinger sections of the model and case and gives their number, the stinger
        /// set (the first section's STINGER_NUMBER), and 1 when the model has J-lay barge data, else 0.
        /// </summary>
        public void getstingersetcount(ref int modelno, ref int caseno, ref int count, ref int stingerset, ref int yesno)
        {
            Select("wSTINGER_DATA", modelno, caseno);
            selected["wSTINGER_SECTIONS"] = selected["wSTINGER_DATA"].Where(r => Number(r, "SECTION_SEQUENCE") >= 1).ToList();
            count = selected["wSTINGER_SECTIONS"].Count;
            stingerset = (int)Number(selected["wSTINGER_SECTIONS"].FirstOrDefault(), "STINGER_NUMBER");
            stingermodel = modelno;
            yesno = Barge != null ? 1 : 0;
        }

        public void getstingerdatarecord(wSTINGER_DATA record, ref int isection) { CopySelected("wSTINGER_SECTIONS", isection, record); }

        /// <summary>
        /// The barge of the model that getstingersetcount selected, when yesno says it has one.
        /// </summary>
        public void getjlaybargedata(wJLAYBARGE_DATA record, ref int yesno)
        {
            if (yesno != 0)
            {
                Copy(Barge, record);
            }
        }

        public void getstaticstingerrotcount(ref int modelno, ref int caseno, ref int count) { count = Select("wSTINGER_DATA", modelno, caseno); }
        public void getstaticstingerrotrecord(wSTINGER_DATA record, ref int ix) { CopySelected("wSTINGER_DATA", ix, record); }
        public void getstingerforcecount(ref int modelno, ref int caseno, ref int count) { count = Select("wSTINGER_FORCES", modelno, caseno); }
        public void getstingerforcerecord(wSTINGER_FORCES record, ref int ix) { CopySelected("wSTINGER_FORCES", ix, record); }
        public void getstingerbargemotioncount(ref int modelno, ref int caseno, ref int count) { count = Select("wSTINGER_BARGE_MOTION", modelno, caseno); }
        public void getstingerbargemotionrecord(wSTINGER_BARGE_MOTION record, ref int ix) { CopySelected("wSTINGER_BARGE_MOTION", ix, record); }

        // The pierce point, in barge coordinates and as the stinger takes it, from the barge's
        // PIERCE_XB, PIERCE_YB, PIERCE_LX and PIERCE_GX fields.
        public void getpiercepointbargecoordinates(ref double xb, ref double yb) { xb = Number(Barge, "PIERCE_XB"); yb = Number(Barge, "PIERCE_YB"); }
        public void getpiercepointcoordinates(ref double xpierce, ref double ypierce) { xpierce = Number(Barge, "PIERCE_LX"); ypierce = Number(Barge, "PIERCE_GX"); }

        /// <summary>
        /// A barge-local point turned by the barge's pitch (degrees, about Z) and moved to its
        /// centre (CENTER__LX, CENTER__LY).
        /// </summary>
        public void getglobalcoordinate(w3Dcoordinate local, w3Dcoordinate global)
        {
            double pitch = Number(Barge, "PITCH") * Math.PI / 180.0;
            global.x = local.x * Math.Cos(pitch) - local.y * Math.Sin(pitch) + Number(Barge, "CENTER__LX");
            global.y = local.x * Math.Sin(pitch) + local.y * Math.Cos(pitch) + Number(Barge, "CENTER__LY");
            global.z = local.z;
        }

        // Route and seabed.
        public void getroutedata(wROUTE_DATA record) { Copy(Route, record); }

        // The local axes, from the route's XAXIS_*, YAXIS_* and ZAXIS_* fields.
        public void getlocalaxes(w3Dcoordinate globx, w3Dcoordinate globy, w3Dcoordinate globz)
        {
            w3Dcoordinate[] axes = { globx, globy, globz };
            for (int k = 0; k < 3; k++)
            {
                string name = "XYZ"[k] + "AXIS_";
                axes[k].x = Number(Route, name + "X");
                axes[k].y = Number(Route, name + "Y");
                axes[k].z = Number(Route, name + "Z");
            }
        }

        public void getbathymetrypoint(ref int ix, w3Dcoordinate point) { Copy(Kind("w3Dcoordinate").ElementAtOrDefault(ix), point); }
        public void getbathymetryindices(ref int ix, w3Dindex indices) { Copy(Kind("w3Dindex").ElementAtOrDefault(ix), indices); }
        public void getbathymetryheight(w3Dcoordinate point) { point.y = SeabedHeight(point.x, point.z); }
        public void getmywaterdepth(ref double x, ref double z, ref double depth) { depth = SeabedHeight(x, z); }

        /// <summary>
        /// The height of the bathymetry triangle under (x, z), interpolated in its plane, when the
        /// route has a cloud and a triangle lies under the point; else the flat seabed at
        /// -WATER_DEPTH.
        /// </summary>
        private static double SeabedHeight(double x, double z)
        {
            if (Number(Route, "CLOUD_POINT_COUNT") > 0)
            {
                foreach (Dictionary<string, string> triangle in Kind("w3Dindex"))
                {
                    w3Dcoordinate a = cloud[(int)Number(triangle, "i1")], b = cloud[(int)Number(triangle, "i2")], c = cloud[(int)Number(triangle, "i3")];
                    double det = (b.x - a.x) * (c.z - a.z) - (c.x - a.x) * (b.z - a.z);
                    if (det == 0)
                    {
                        continue;
                    }
                    double u = ((x - a.x) * (c.z - a.z) - (c.x - a.x) * (z - a.z)) / det;
                    double v = ((b.x - a.x) * (z - a.z) - (x - a.x) * (b.z - a.z)) / det;
                    if (u >= -1e-9 && v >= -1e-9 && u + v <= 1 + 1e-9)
                    {
                        return a.y + u * (b.y - a.y) + v * (c.y - a.y);
                    }
                }
            }
            return -Number(Route, "WATER_DEPTH");
        }

        /// <summary>
        /// The curved route (types 2 and 3) at x: straight along X at VERTEX1_Z up to VERTEX1_X,
        /// then a circular arc of ROUTE_RADIUS turning through ROUTE_ANGLE degrees towards +Z
        /// (type 2) or -Z (type 3), then straight on along the arc's last tangent, level with the
        /// flat seabed.
        /// </summary>
        public void getroutepoint(ref double x, w3Dcoordinate point)
        {
            double radius = Number(Route, "ROUTE_RADIUS");
            double past;
            double arc = Arc(x, out past);
            routex = x;
            point.x = x;
            point.y = -Number(Route, "WATER_DEPTH");
            point.z = Number(Route, "VERTEX1_Z") + Turn() * (radius - Math.Sqrt(radius * radius - arc * arc)
                + (past - arc) * Math.Tan(Number(Route, "ROUTE_ANGLE") * Math.PI / 180.0));
        }

        /// <summary>
        /// The horizontal unit normal of the curved route at the x of the last getroutepoint,
        /// across the route and pointing to the side it turns to.
        /// </summary>
        public void getroutenormal(w3Dcoordinate normal)
        {
            double radius = Number(Route, "ROUTE_RADIUS");
            double arc = Arc(routex, out _);
            double nz = radius > 0 ? Math.Sqrt(radius * radius - arc * arc) / radius : 1.0;
            normal.x = radius > 0 ? -arc / radius : 0.0;
            normal.y = 0.0;
            normal.z = Turn() * nz;
        }

        // The distance along X past VERTEX1_X (none before it), and how much of it the arc takes.
        private static double Arc(double x, out double past)
        {
            past = Math.Max(x - Number(Route, "VERTEX1_X"), 0.0);
            return Math.Min(past, Number(Route, "ROUTE_RADIUS") * Math.Sin(Number(Route, "ROUTE_ANGLE") * Math.PI / 180.0));
        }

        private static double Turn()
        {
            return Number(Route, "ROUTE_TYPE") == 3 ? -1.0 : 1.0;
        }
    }
}
