-- The print server's tables: the web application puts each job into sys_print, ps.exe prints it and
-- deletes it, and keeps a job that failed to print in sys_reprint. A bill's XML passes 4000 characters.
create table sys_print (
    print_pkno nvarchar(50) not null primary key,
    printer_name nvarchar(100),
    printtype_code nvarchar(10),
    print_content ntext
);
create table sys_reprint (
    print_pkno nvarchar(50) not null primary key,
    printer_name nvarchar(100),
    printtype_code nvarchar(10),
    print_content ntext
);
