/*
 * User record stored through MyDb, with name and password required by validation and id as the
 * key.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace eadviva.Models
{
    public class UserObj
        
    {
       
        [Required(ErrorMessage ="You must enter name atleast")]
        public string name { set; get; }
        /// <summary>
        /// Holds either a Base64 salt-and-hash string or older plain text.
        /// </summary>
        [Required(ErrorMessage = "Please enter password")]

        public string password { set; get; }      
        public string address { set; get; }
        public string phonenumer { set; get; }
        [Key]
        public int id { set; get; }

        }
}
