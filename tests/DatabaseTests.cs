/*
 * Tests of the MySQL helpers check that DataBaseMysql inserts, updates and queries rows of
 * MessageLog, and how it fails on a bad statement or an unreachable server. The last test checks
 * the countdown program's form logging a chat line. Inserted rows carry the type 测试 and stay in
 * the table.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using 抖音弹幕姬.Comm;

public class DatabaseTests
{
    [Fact]
    public void HelperInsertsChangesAndLooksUpRows()
    {
        DataBaseMysql db = new DataBaseMysql();
        // Open with no argument uses MyVar.DataBaseString, as the unreachable-server test shows by
        // changing that string.
        Assert.True(db.Open());
        // DoInsert returns the Id of the new row, and DoSql returns the number of rows changed.
        long id = db.DoInsert("insert into MessageLog (MessTime,MessType,MessContent) values (now(),'测试','甲')");
        Assert.True(id > 0);
        Assert.Equal(1, db.DoSql("update MessageLog set MessContent='乙' where Id=" + id));
        Assert.Equal("乙", db.Query("MessageLog", "Id", id.ToString()).Rows[0]["MessContent"]);

        // UpdateTable writes the changed row back using the same select, and it returns 1 for the
        // one row.
        DataTable table = db.Query("select * from MessageLog where Id=" + id);
        table.Rows[0]["MessContent"] = "丙";
        Assert.Equal(1, db.UpdateTable(table, "select * from MessageLog where Id=" + id));
        db.Close();
        // Read through MyVar.Query after Close, so the change must have reached the server.
        Assert.Equal("丙", MyVar.Query("select MessContent from MessageLog where Id=" + id).Rows[0][0]);
    }

    [Fact]
    public void FailedStatementIsRolledBackAndEachQueryAnswersOnlyItsOwnRows()
    {
        DataBaseMysql db = new DataBaseMysql();
        Assert.True(db.Open(MyVar.DataBaseString));
        long first = db.DoInsert("insert into MessageLog (MessTime,MessType,MessContent) values (now(),'测试','甲')");
        long second = db.DoInsert("insert into MessageLog (MessTime,MessType,MessContent) values (now(),'测试','乙')");
        // A failing statement throws a plain Exception whose message starts with the code "1004:",
        // and the helper stays usable for the update that follows.
        Assert.StartsWith("1004:", Assert.Throws<Exception>(() => db.DoSql("insert into NoSuchTable values (1)")).Message);
        Assert.Equal(1, db.DoSql("update MessageLog set MessContent='丙' where Id=" + first));
        Assert.Single(db.Query("MessageLog", "Id", first.ToString()).Rows);
        Assert.Equal("乙", db.Query("MessageLog", "Id", second.ToString()).Rows.Cast<DataRow>().Single()["MessContent"]);
        // count(*) comes back as a long, hence 1L.
        Assert.Equal(1L, db.Query("select count(*) from MessageLog where Id=" + second).Rows[0][0]);
        Assert.Throws<Exception>(() => db.Query("select * from NoSuchTable"));
        db.Close();
    }

    [Fact]
    public void OpenAnswersFalseWhenTheServerCannotBeReached()
    {
        string saved = MyVar.DataBaseString;
        // Nothing listens on port 1, so Open must answer false and not throw.
        MyVar.DataBaseString = "Database=douyin;Data Source=127.0.0.1;Port=1;User Id=douyin;Password=douyin";
        try
        {
            Assert.False(new DataBaseMysql().Open());
        }
        finally
        {
            // Restored in finally so the other tests keep the real connection string.
            MyVar.DataBaseString = saved;
        }
    }

    [Fact]
    public void CountdownLogsAChatMessageToMessageLog()
    {
        // The tick count makes the content unique, so the lookup finds only this row.
        string text = "小红:你好" + System.DateTime.Now.Ticks;
        // Substring(3) drops "小红:", so the logged content is the nickname, a colon and the
        // message.
        new 抖音倒计时.frmMain().Message("m1", "0", Kit.ChatLine("m1", "小红", text.Substring(3)));
        Assert.Equal("弹幕", 抖音倒计时.Comm.DataBase.Query("select MessType from MessageLog where MessContent='" + text + "'").Rows[0][0]);
    }
}
