/*
 * Row of four string values, where Value4 gets a random seed when the object is built.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Security.Cryptography;
using xBasic.Encryption;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Common
{
    [Table("tbl_cmn_xValues")]
    public class xValues : xModel
    {
        #region Properties
        [Display(Name = "Id")]
        public string Value1 { get; set; }

        [Display(Name = "Hashed_data")]
        public string Value2 { get; set; }

        [Display(Name = "Encrypted_data")]
        public string Value3 { get; set; }


        /// <summary>
        /// Each new instance sets this to xPassword.GetHashOf applied to the Base64 text of 32
        /// fresh bytes from RandomNumberGenerator. Rows loaded from the database replace it with
        /// the stored value.
        /// </summary>
        public string Value4 { get; set; } = xPassword.GetHashOf(Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)));
        #endregion
    }
}
