/*
 * Defines the Agent entity: a login with a CaisseID, a verification flag, an eight-bit Classeur
 * value and an authorization object. The authorization object is kept in memory and stored as the
 * Rights string, which holds its JSON form encrypted with RijndaelCrypto. BeforeSave writes that
 * string, and AfterLoad or the lazy Autorisations getter reads it back. The Classeur byte is also
 * exposed as eight boolean properties, one per bit, whose setters raise a change flag that only
 * SetAsUnchanged clears.
 */
using ZentaLor.Core.Encryption;
using ZentaLor.Data;
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;
using ZentaLor.Messaging;
using ZentaLor.Root.Autorisations;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ZentaLor.Common;

namespace ZentaLor.Data.Models.AgentModel
{
    [TableIDEntity(9)]
    [SupportChangesAlertingEntity]
    [SupportArchivingEntity]
    [TraceDeletedRows(9, "Login", "Login")]
    public class Agent : Entity, IEntityInfo, IIdentity
    {
        /// <summary>
        /// Marked NotMapped, so this flag lives only in memory and is not stored with the row.
        /// </summary>
        [NotMapped]
        public bool Checked { get; set; }
        [NotMapped]
        public byte[] iconTypeCompte
        {
            get
            {
                // An entity whose ID is 0 gets the AdminUser image; every other ID gets
                // SimpleUser.
                if (base.ID == 0)
                    return Images.Instance.AdminUser;
                return Images.Instance.SimpleUser;

            }
        }
        /// <summary>
        /// Runs once, before the type is first used, and registers the row command and schema built
        /// from this class under the "Agent" key of the shared metadata repository.
        /// </summary>
        static Agent()
        {
            TablesMetaInfoRepository.Default["Agent"].Command = DbFactory.Default.CreateRowCommand<Agent>();
            TablesMetaInfoRepository.Default["Agent"].Schema = DbFactory.Default.CreateSchema<Agent>();
        }
        /// <summary>
        /// Starts at 255, with all eight bits set, so a new agent has every ClasseurN flag true
        /// until one is cleared.
        /// </summary>
        private byte _classeur = 255;
        [DefaultValue("255")]
        
        public byte Classeur
        {
            get { return _classeur; }
            // The equality check skips SetPropertyValue when the value is unchanged, so a no-op
            // assignment does nothing.
            set { if (_classeur == value) return; SetPropertyValue(nameof(Classeur), ref _classeur, value); }
        }
        string _rights;
        /// <summary>
        /// Set by any ClasseurN setter, even when the bit already had that value; cleared only by
        /// SetAsUnchanged.
        /// </summary>
        private bool _classeurChanged;
        [MaxLength(50)]
        [Indexed(true)]
        public string Login
        {
            get { return _login; }
            set { SetPropertyValue(nameof(Login), ref _login, value); }
        }
        int _caisseID;
        string _login;


        public int CaisseID
        {
            get { return _caisseID; }
            set { SetPropertyValue(nameof(CaisseID), ref _caisseID, value); }
        }
        private bool _verifiee;
        [DefaultValue(false)]
        [Display(AutoGenerateField = false)]
        public bool Verifiee
        {
            get { return _verifiee; }
            set { if (_verifiee == value) return; SetPropertyValue(nameof(Verifiee), ref _verifiee, value); }
        }





        #region JsonProperty
        /// <summary>
        /// Cache of the decoded Rights, filled by the Autorisations getter or by AfterLoad and
        /// serialized back into Rights by BeforeSave.
        /// </summary>
        AgentAutorisation _autorisations;
        [UnlimitedLengthAttribute]
        [DefineAtParrentEntity]
        public string Rights
        {
            get { return _rights; }
            set
            {
                SetPropertyValue(nameof(Rights), ref _rights, value);
            }
        }
        public AgentAutorisation Autorisations
        {
            get
            {
                // Decoding happens only while nothing is cached, so later assignments to Rights do
                // not refresh an object that was already built.
                if (_autorisations is null)
                {
                    _autorisations = new AgentAutorisation();
                    if (!string.IsNullOrEmpty(Rights))
                    {
                        _autorisations = JsonConvert.DeserializeObject<AgentAutorisation>(RijndaelCrypto.Decrypt(Rights));
                    }
                    // The cached object takes the entity's ID as it is at decode time.
                    _autorisations.ID = base.ID;
                }
                return _autorisations;
            }
        }
        protected override void BeforeSave(UnitOfWork uow)
        {
            // Reading Autorisations here decodes Rights first if nothing is cached, so stored
            // rights are kept. ID, Login and CaisseID are copied in before serializing, so the
            // encrypted blob matches the row's current values.
            Autorisations.ID = ID;
            Autorisations.LoginOption.Value = Login;
            Autorisations.CaisseIDOption.Value = CaisseID;
            Rights =RijndaelCrypto.Encrypt(JsonConvert.SerializeObject(Autorisations));
           
        }
        protected override void AfterLoad(UnitOfWork uow)
        {
            try
            {
                // Each load throws away any cached object and decodes Rights afresh.
                _autorisations = new AgentAutorisation();
                _autorisations = JsonConvert.DeserializeObject<AgentAutorisation>(RijndaelCrypto.Decrypt(Rights));
                _autorisations.ID = ID;
            }
            catch (Exception ex)
            {

                // Any failure while decrypting or deserializing leaves an empty authorization
                // object and reports the error through MessageViewer instead of letting the load
                // fail.
                _autorisations = new AgentAutorisation();
                MessageViewer.RaiseException("", Msg.ErrorOnLoadingView, ex); 
            }
        }


        [NotMapped]
        public bool Classeur1
        {
            // Each ClasseurN maps to one bit: Classeur1 is 1, Classeur2 is 2, and so on up to
            // Classeur8 at 128, the same values as ClasseurEnum.
            get { return (_classeur & 1) == 1; }
            set
            {
                _classeurChanged = true;
                // True ORs the bit in and false masks it out. For example, from 255, setting
                // Classeur1 false gives 255 & ~1 = 254. The write goes through Classeur, so its
                // no-op check applies.
                if (value)
                    Classeur = (byte)(Classeur | 1);
                else
                    Classeur = (byte)(Classeur & ~1);
            }
        }
       [NotMapped]
        public bool Classeur2
        {
            get { return (_classeur & 2) == 2; }
            set
            {
                _classeurChanged = true;
                // From 254, setting Classeur2 true gives 254 | 2 = 254, so the value stays the
                // same, yet the changed flag is still raised above.
                if (value)
                    Classeur = (byte)(Classeur | 2);
                else
                    Classeur = (byte)(Classeur & ~2);
            }
        }
       [NotMapped]
        public bool Classeur3
        {
            get { return (_classeur & 4) == 4; }
            set
            {
                _classeurChanged = true;
                if (value)
                    Classeur = (byte)(Classeur | 4);
                else
                    Classeur = (byte)(Classeur & ~4);
            }
        }
       [NotMapped]
        public bool Classeur4
        {
            get { return (_classeur & 8) == 8; }
            set
            {
                _classeurChanged = true;
                if (value)
                    Classeur = (byte)(Classeur | 8);
                else
                    Classeur = (byte)(Classeur & ~8);
            }
        }
       [NotMapped]
        public bool Classeur5
        {
            get { return (_classeur & 16) == 16; }
            set
            {
                _classeurChanged = true;
                if (value)
                    Classeur = (byte)(Classeur | 16);
                else
                    Classeur = (byte)(Classeur & ~16);
            }
        }
       [NotMapped]
        public bool Classeur6
        {
            get { return (_classeur & 32) == 32; }
            set
            {
                _classeurChanged = true;
                if (value)
                    Classeur = (byte)(Classeur | 32);
                else
                    Classeur = (byte)(Classeur & ~32);
            }
        }
       [NotMapped]
        public bool Classeur7
        {
            get { return (_classeur & 64) == 64; }
            set
            {
                _classeurChanged = true;
                if (value)
                    Classeur = (byte)(Classeur | 64);
                else
                    Classeur = (byte)(Classeur & ~64);
            }
        }
       [NotMapped]
        public bool Classeur8
        {
            get { return (_classeur & 128) == 128; }
            set
            {
                _classeurChanged = true;
                if (value)
                    Classeur = (byte)(Classeur | 128);
                else
                    Classeur = (byte)(Classeur & ~128);
            }
        }



        [NotMapped]
        public bool ClasseurChanged => _classeurChanged;

        /// <summary>
        /// Resets only the flag raised by the ClasseurN setters.
        /// </summary>
        public void SetAsUnchanged()
        {
            _classeurChanged = false;
        }
        #endregion
    }
}
