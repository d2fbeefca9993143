/*
 * Defines a person or user account: name and contact details, signature images, login credentials
 * and UI preferences. Relations link the person to security records (logins, logs, block entries),
 * covers, variables and finance records. The NotMapped properties FullName, LogedInxWebsites and
 * xOrgPosts are computed in memory from the fields and loaded collections, so they are not columns
 * and cannot be saved. xPeopleEncryptedData is a plain class holding a same-named subset of the
 * credential and status fields.
 */
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Portal;

namespace velvoLix.Model.Infrastructure.Org
{
    /// <summary>
    /// Unlike on xPeople, these strings are non-nullable here.
    /// </summary>
    public class xPeopleEncryptedData
    {
        public xPeopleEncryptedData()
        {
        }

        public string Username { get; set; } = string.Empty;
        public string ADUsername { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string PasswordSalt { get; set; } = string.Empty;
        public bool IsAdmin { get; set; }
        public bool IsEnable { get; set; } = true;
    }

    [Schema.Table("tbl_ifstr_xPeople")]
    public class xPeople : velvoLix.Model.Basic.xModel
    {
        public xPeople()
        {
        }

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "نام", Order = 100)]
        public string FirstName { get; set; } = string.Empty;

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "نام خانوادگی", Order = 101)]
        public string LastName { get; set; } = string.Empty;

        /// <summary>
        /// Always inserts one space between the two names, so FirstName "A" with an empty LastName
        /// gives "A " with a trailing space.
        /// </summary>
        [Schema.NotMapped]
        [Display(Name = "نام کامل", Order = 101)]
        public string FullName { get { return FirstName + " " + LastName; } }

        [Display(Name = "عکس پروفایل")]
        public byte[]? ProfileImage { get; set; }

        [Display(Name = "تصویر امضای پیش‌فرض", Order = 102)]
        public byte[]? Signature { get; set; }


        [Display(Name = "تصویر امضای دوم", Order = 102)]
        public byte[]? Signature2 { get; set; }


        [Display(Name = "تصویر امضای سوم", Order = 102)]
        public byte[]? Signature3 { get; set; }


        [Display(Name = "تصویر امضای چهارم", Order = 102)]
        public byte[]? Signature4 { get; set; }


        [Display(Name = "جنسیت", Order = 103)]
        public xPeopleGender? Gender { get; set; }

        [Display(Name = "کد ملی", Order = 104)]
        public string NationalId { get; set; } = string.Empty;

        [Required(ErrorMessage = "لطفا {0} را وارد نمایید")]
        [Display(Name = "شماره همراه", Order = 105)]
        public string Mobile { get; set; } = string.Empty;

        [Display(Name = "رایانامه", Order = 106)]
        public string Email { get; set; } = string.Empty;

        /// <summary>
        /// Nullable, but it starts as an empty string, so it is only null if code sets it that way.
        /// </summary>
        [Display(Name = "نام کاربری", Order = 107)]
        public string? Username { get; set; } = string.Empty;

        [Display(Name = "نام کاربری اکتیو دایرکتوری", Order = 107)]
        public string? ADUsername { get; set; } = string.Empty;

        [Display(Name = "کلمه عبور", Order = 108)]
        public string? Password { get; set; } = string.Empty;

        [Display(Name = "کلید کلمه عبور", Order = 108)]
        public string? PasswordSalt { get; set; } = string.Empty;

        /// <summary>
        /// Null until a change is recorded.
        /// </summary>
        [Display(Name = "تاریخ آخرین تغییر کلمه عبور", Order = 108)]
        public DateTime? LastPasswordChanged { get; set; }

        [Display(Name = "فعال / غیرفعال")]
        public bool IsEnable { get; set; } = true;

        [Display(Name = "تور توسط کاربر مشاهده شده")]
        public bool IsSeenTour { get; set; }

        [Display(Name = "آیا کاربر دسترسی ادمین دارد؟")]
        public bool IsAdmin { get; set; }

        /// <summary>
        /// Starts false and has no Display attribute, unlike most fields above.
        /// </summary>
        public bool NeedChangePass { get; set; } = false;
        public string? ColorTheme { get; set; }
        public string? DarkLightMode { get; set; }



        /// <summary>
        /// NotMapped, so it is empty after loading unless code fills it in.
        /// </summary>
        [Schema.NotMapped]
        [Display(Name = "آنلاین/آفلاین")]
        public string? IsOnline { get; set; }

        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<Security.xLogin> xLogins { get; set; }

        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<Security.xLog> xLogs { get; set; }

        /// <summary>
        /// Three relations point at xBlockUser through three different foreign keys (xPeopleId,
        /// UnblockedById, BlockedById). The separate keys keep the person's own block entries apart
        /// from the entries they blocked or unblocked.
        /// </summary>
        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<Security.xBlockUser> xBlockUsers { get; set; }


        [Schema.ForeignKey("UnblockedById")]
        public virtual IEnumerable<Security.xBlockUser> xUnBlockedUsers { get; set; }


        [Schema.ForeignKey("BlockedById")]
        public virtual IEnumerable<Security.xBlockUser> xBlockedUsers { get; set; }


        [Schema.NotMapped]
        public IEnumerable<xWebsite> LogedInxWebsites
        {
            get
            {
                // Yields one entry per login, so a site with three logins appears three times. An
                // entry is null where a login's xWebsite is not loaded. When xLogins is null, the
                // result is an empty list.
                if (this.xLogins != null)
                {
                    return this.xLogins.Select(login => login.xWebsite);
                }
                else
                {
                    return new List<xWebsite>();
                }
            }
        }

        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<velvoLix.Model.Module.Basic.xVariable> xVariables { get; set; }

        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<velvoLix.Model.Cartable.xCover> xCovers { get; set; }


        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<velvoLix.Model.Finance.xAccount> xAccounts { get; set; }


        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<velvoLix.Model.Finance.xWallet> xWallets { get; set; }


        [Schema.ForeignKey("xPeopleId")]
        public virtual IEnumerable<velvoLix.Model.Finance.xWalletTransaction> xWalletTransactions { get; set; }

        [Schema.NotMapped]
        public IEnumerable<velvoLix.Model.Infrastructure.Org.xOrgPost> xOrgPosts {
            get
            {
                // Keeps covers that are not removed and have a loaded post. Unlike
                // xOrgPost.xCover, it does not filter on IsEnd or Type. For example, three covers
                // where one is removed and one has no post give one post. Two covers for the same
                // post give that post twice.
                if (this.xCovers != null)
                {
                    return this.xCovers.Where(cover => cover.IsRemoved == false && cover.xOrgPost != null).Select(cover => cover.xOrgPost);
                }
                else
                {
                    return new List<velvoLix.Model.Infrastructure.Org.xOrgPost> ();
                }
            }
        }
    }
}
