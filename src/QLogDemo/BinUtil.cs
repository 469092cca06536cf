/*
 * Builds a fresh configuration skeleton: general settings in slot 0 and a bins object with num_bin
 * empty bins in slot 1.
 */
namespace QLogDemo
{
    class BinUtil
    {

        public static void CreateBins(Configuration conf, int num_bin)
        {
            // Any existing Items are replaced, and slots 2 and 3 are left null.
            conf.Items = new object[4];
            conf.Items[0] = new ConfigurationGeneralConf();
            conf.Items[1] = new ConfigurationBins();

            ((ConfigurationBins)conf.Items[1]).Bin = new ConfigurationBinsBin[num_bin];
            ConfigurationBinsBin[] bin = ((ConfigurationBins)conf.Items[1]).Bin;
            // A new array holds only nulls, so each bin needs its own object. A num_bin of 0 gives
            // an empty array, and a negative value throws OverflowException.
            for (int i = 0; i < num_bin; i++)
            {
                bin[i] = new ConfigurationBinsBin();
            }

        }
    }

}
