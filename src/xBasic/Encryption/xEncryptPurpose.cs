using System.ComponentModel.DataAnnotations;

namespace xBasic.Encryption
{
    /// <summary>
    /// این نوع رشته رمزگذاری نتیجه به چه کاری می آید
    /// </summary>
    public enum xEncryptPurpose
    {
        /// <summary>
        /// Members are numbered from 0 in this order; append new ones.
        /// </summary>
        ConnectionString,
        PeopleValue,
        AppConfigs,
        GroupValue,
        InGroupValue,
        CoverValue,
        Coockie
    }
}
