/*
 * Exercises the Agent model against the test database. It checks that rights are saved in the
 * Rights column and read back into Autorisations, and how an unreadable column is recovered and
 * reported. It also checks the account icon chosen by ID and the Classeur flag byte on Agent,
 * Caisse and Tier. The class joins the Messages collection so that xUnit does not run it in
 * parallel with the other tests that read posted messages.
 */
using System.Linq;
using Xunit;
using ZentaLor.Common;
using ZentaLor.Data;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.AgentModel;
using ZentaLor.Data.Models.CaisseModel;
using ZentaLor.Data.Models.TierModel;
using ZentaLor.Messaging;

namespace ZentaLor.Models.Tests
{
    [Collection("Messages")]
    public class AgentTests
    {
        private const string AgentSql = "SELECT * FROM AgentInfo INF JOIN Agent T ON T.ID = INF.ID WHERE T.ID = @p0";

        [Fact]
        public void RightsAreStoredEncryptedAndReadBack()
        {
            using (var uow = Db.Open())
            using (var messages = new Messages())
            {
                var agent = new Agent { Login = "caissier1", CaisseID = 4 };
                agent.Save(uow);
                try
                {
                    // The raw column holds neither the login nor a JSON brace, so the rights are
                    // not stored as plain JSON.
                    var rights = uow.ExecuteScalar<string>("SELECT Rights FROM Agent WHERE ID = @p0", agent.ID);
                    Assert.DoesNotContain("caissier1", rights);
                    Assert.DoesNotContain("{", rights);

                    var loaded = uow.Query<Agent>(AgentSql, agent.ID).Single();
                    Assert.Equal((agent.ID, "caissier1", 4), (loaded.Autorisations.ID, loaded.Autorisations.LoginOption.Value, loaded.Autorisations.CaisseIDOption.Value));
                    Assert.Empty(messages.Texts);

                    // Writes text that cannot be read as stored rights. Loading must then still
                    // return the agent with empty options, post exactly one ErrorOnLoadingView
                    // message and record one exception.
                    uow.ExecuteScalar<object>("UPDATE Agent SET Rights = @p0 WHERE ID = @p1", "pas des droits", agent.ID);
                    var damaged = uow.Query<Agent>(AgentSql, agent.ID).Single();
                    Assert.Null(damaged.Autorisations.LoginOption.Value);
                    Assert.Equal(new[] { Msg.ErrorOnLoadingView }, messages.Texts);
                    Assert.Single(messages.Exceptions);
                }
                finally
                {
                    // Deletes the agent even when an assertion fails, so the row does not stay in
                    // the shared database.
                    agent.MarkAsDelete();
                    agent.Save(uow);
                }
            }
        }

        [Fact]
        public void IconFollowsTheAgentID()
        {
            // ID 0 maps to the admin icon and ID 3 to the simple-user icon. Assert.Same checks
            // that the same instance is returned, not just equal bytes.
            Assert.Same(Images.Instance.AdminUser, new Agent { ID = 0 }.iconTypeCompte);
            Assert.Same(Images.Instance.SimpleUser, new Agent { ID = 3 }.iconTypeCompte);
        }

        [Fact]
        public void FolderFlagsAreSavedAndReadBack()
        {
            var agent = new Agent { Login = "classeur" };
            var caisse = new Caisse();
            var tier = new Tier();
            // 251 is 255 with only the bit of value 4 cleared, so on all three types Classeur3 is
            // that bit and the other bits read as set.
            agent.Classeur3 = false;
            caisse.Classeur3 = false;
            tier.Classeur3 = false;
            Assert.Equal((251, 251, 251), (agent.Classeur, caisse.Classeur, tier.Classeur));
            Assert.True(agent.ClasseurChanged && caisse.ClasseurChanged && tier.ClasseurChanged);
            // SetAsUnchanged clears the change flag but keeps the value, and the Save below still
            // stores 251.
            caisse.SetAsUnchanged();
            Assert.False(caisse.ClasseurChanged);

            using (var uow = Db.Open())
            {
                caisse.Save(uow);
                Assert.Equal(251, uow.Query<Caisse>("SELECT * FROM CaisseInfo INF JOIN Caisse T ON T.ID = INF.ID WHERE T.ID = @p0", caisse.ID).Single().Classeur);
            }
        }
    }
}
