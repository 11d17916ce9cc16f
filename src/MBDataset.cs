using System;
using System.Data;
using System.IO;

namespace quariTra
{
    /// <summary>
    /// The i-captor's register map, read once from MBDataset.xml beside the program.
    /// </summary>
    public class MBDataset : DataSet
    {
        private static MBDataset instance;

        public static MBDataset Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MBDataset();
                    instance.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MBDataset.xml"));
                }
                return instance;
            }
        }

        /// <summary>
        /// The live values: Name, MBReg (first register), tag (first unit-text register) and DT
        /// (0 float, 1 Int16, 2 Int32).
        /// </summary>
        public DataTable Curvalues()
        {
            return Tables["Curvalues"];
        }
    }
}
