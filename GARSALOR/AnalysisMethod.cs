/*
 * Three analysis modes plus a delegate type for one-variable functions.
 */
namespace GARSALOR
{
    public enum AnalysisMethod
    {
        Static = 0,
        Rerun = 1,
        Dynamic = 2,
    }

    public delegate double FunctionOfOne(double x);
}
