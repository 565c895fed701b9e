/*
 * Console entry point that prints a float cast to int, then configures the data layer from the
 * connection named "db" and loads one UsEntity through a parameterized custom SQL query, printing
 * its fields. us_OnLog is attached to the query's OnLog event, so logged messages go to both a
 * FileLog and the console. The QueryWrite overloads print either the first three columns of each
 * row or the Id, Name and Pass of each entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NBearLite;
using NSun;

namespace NSunV2Test
{
    class Program
    {
        static void Main(string[] args)
        {
          float cc = 123.589f;
          // The cast truncates toward zero, so 123.589f prints 123.
          Console.WriteLine((int)cc);
          NSunV2();
        }

        static void us_OnLog(string logMsg)
        {
            FileLog log = new FileLog();
            log.Write(new Exception(logMsg));
            Console.WriteLine(logMsg);
        }
        public static void QueryWrite(IList<UsEntity> list)
        {
            foreach (UsEntity item in list)
            {
                Console.Write(item.Id + "----");
                Console.Write(item.Name + "----");
                Console.WriteLine(item.Pass + "----");
            }
        }

        public static void QueryWrite(DataTable list)
        {
            foreach (DataRow item in list.Rows)
            {
                Console.Write(item[0] + "----");
                Console.Write(item[1] + "----");
                Console.WriteLine(item[2] + "----");
            }
        }

        public static void QueryWrite(UsEntity item)
        {

            Console.Write(item.Id + "----");
            Console.Write(item.Name + "----");
            Console.WriteLine(item.Pass + "----");

        }

        public static void QueryWrite(Object item)
        {

            Console.WriteLine(item + "----");

        }

        public static void QueryWrite(IDataReader item)
        {
            // 不建议使用
            using (item)
            {
                while (item.Read())
                {
                    Console.Write(item[0] + "----");
                    Console.Write(item[1] + "----");
                    Console.WriteLine(item[2] + "----");
                }
            }

        }

        static void NSunV2()
        {
            ConnectionDatabase db = new ConnectionDatabase("db");
            DbBaseLoader.LoaderFactory(db);
            EntityCommand us = new EntityCommand();
            SelectCommand d = new SelectCommand();

            UsQuery uq = new UsQuery();
            uq.OnLog += new LogHandler(us_OnLog);
            CustomSqlSection cus = uq.GetCustomSqlSection("select  * from us where id=@a");
            // Binds @a in the SQL text to 55 as an Int32; the parameter name is given without the
            // @ prefix.
            cus.AddInputParameter("a", DbType.Int32, 55);
            UsEntity en=uq.CustomSqlToEntity(cus);
            // Id is an int and Name is a string, so + concatenates the three values with no
            // separator.
            Console.WriteLine(en.Id+en.Name+en.Pass);
        }

    }
}
