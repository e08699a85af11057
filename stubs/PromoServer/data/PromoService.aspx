{"Name":"Alien Blade Arena","PackageName":"com.example.alienblade"}
